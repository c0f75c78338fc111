/*
 * Plain class with empty Start and Update; it is not a component, so Unity never calls them.
 */
using UnityEngine;
public class CharInfo : System.Object
{
    void Start()
    {
    }

    void Update()
    {
    }
}
