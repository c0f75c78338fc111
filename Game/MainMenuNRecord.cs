/*
 * References for home menu objects: title, logo, submit button, status text, car button, rank
 * arrows, finger panel and home panel.
 */
using UnityEngine;

public class MainMenuNRecord {

	public GameObject title_2Go;
	public GameObject logoGO;
	public GameObject submitToFbButton;
	public GameObject statusText;
	public UIImageButton GetCarButton;
	public GameObject rankArrowButton;
	public GameObject rankArrowButton2;
	public GameObject finger_Panel;
	public UIPanel homeUIPanel;

}
