/*
 * Switches UI between two states. Awake makes the image black, activates the UIToHide objects and
 * deactivates the UIToShow objects. onLaughBegin reverses both lists and turns the image red.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransformingUIController : MonoBehaviour
{
    [SerializeField] public List<GameObject> UIToHide;
    [SerializeField] public List<GameObject> UIToShow;
    public Image colorToRed;

	public void Awake()
	{
        // colorToRed must be assigned, or Awake throws here before either list is touched.
        colorToRed.color = Color.black;
        foreach (GameObject go in UIToHide)
        {
            go.SetActive(true);
        }
        foreach (GameObject go in UIToShow)
        {
            go.SetActive(false);
        }
    }
    public void onLaughBegin()
    {
        colorToRed.color = Color.red;
        foreach (GameObject go in UIToHide)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in UIToShow)
        {
            go.SetActive(true);
        }
    }
}
