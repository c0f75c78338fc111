using UnityEngine;

public class RankTabs : MonoBehaviour
{
}
