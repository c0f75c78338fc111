/*
 * Holds a loading label and its background object.
 */
using UnityEngine;

public class LoadingDo {
	public UILabel lbLoading;
	public GameObject lbLoading_bg_GO;
}
