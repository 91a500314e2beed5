using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Same two-tile loop at 12 units per second, between the foreground and background speeds.
/// </summary>
public class CloudScrollerMidground : MonoBehaviour
{

	private GameObject scroller1;    // first background tile
	private GameObject scroller2;    // second background tile
	private RectTransform scrollPos1; // position for first tile
	private RectTransform scrollPos2; // position for second tile

	// Use this for initialization
	void Start ()
	{		
		scroller1 = GameObject.Find ("CloudMidScroller");
		scroller2 = GameObject.Find ("CloudMidScroller_2");
		// assign runtime position variables
		scrollPos1 = scroller1.GetComponent<RectTransform> ();
		scrollPos2 = scroller2.GetComponent<RectTransform> ();
	}

	// Update is called once per frame
	void Update ()
	{
		Vector3 tempPos1 = scrollPos1.anchoredPosition;
		Vector3 tempPos2 = scrollPos2.anchoredPosition;

		tempPos1.x += 12 * Time.deltaTime;
		tempPos2.x += 12 * Time.deltaTime;

		scrollPos1.anchoredPosition = tempPos1;
		scrollPos2.anchoredPosition = tempPos2;

		//Set position of UI image to move to the left quickly and then reset behind other image so it repeats

		if (tempPos1.x > 640) {
			// Tile 2's x already includes this frame's step. For example, with tile 2 at 10, a
			// tile 1 past 640 is put at -740.
			tempPos1.x = tempPos2.x - 750;
			scrollPos1.anchoredPosition = tempPos1;
		}

		if (tempPos2.x > 640) {
			tempPos2.x = tempPos1.x - 750;
			scrollPos2.anchoredPosition = tempPos2;
		}
	}
}
