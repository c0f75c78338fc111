// Stand-in for the WebDBNetwork library's WebDBMonoBehaviour (library not present): the base class
// of RobbyRankLogic, which uses nothing of it beyond MonoBehaviour.
using UnityEngine;

namespace WebDBNetwork
{
	public class WebDBMonoBehaviour : MonoBehaviour
	{
	}
}
