/*
 * Shows a row of up to four sprites for each plush kind. Every frame, sprite n of a kind is
 * enabled when the game controller's count for that kind is at least n.
 */
using UnityEngine;

public class DollUIController : MonoBehaviour {

	public GameController gameController;

	public UISprite sprite_Odie1;
	public UISprite sprite_Odie2;
	public UISprite sprite_Odie3;
	public UISprite sprite_Odie4;

	public UISprite sprite_Arlene1;
	public UISprite sprite_Arlene2;
	public UISprite sprite_Arlene3;
	public UISprite sprite_Arlene4;

	public UISprite sprite_Orson1;
	public UISprite sprite_Orson2;
	public UISprite sprite_Orson3;
	public UISprite sprite_Orson4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With a count of 2, Odie1 and Odie2 show and Odie3 and Odie4 are hidden. A count of zero
		// or below hides all four, and a count above four still shows only four.
		sprite_Odie1.enabled = gameController.plushCount_Odie >= 1;
		sprite_Odie2.enabled = gameController.plushCount_Odie >= 2;
		sprite_Odie3.enabled = gameController.plushCount_Odie >= 3;
		sprite_Odie4.enabled = gameController.plushCount_Odie >= 4;

		sprite_Arlene1.enabled = gameController.plushCount_Arlene >= 1;
		sprite_Arlene2.enabled = gameController.plushCount_Arlene >= 2;
		sprite_Arlene3.enabled = gameController.plushCount_Arlene >= 3;
		sprite_Arlene4.enabled = gameController.plushCount_Arlene >= 4;

		sprite_Orson1.enabled = gameController.plushCount_Orson >= 1;
		sprite_Orson2.enabled = gameController.plushCount_Orson >= 2;
		sprite_Orson3.enabled = gameController.plushCount_Orson >= 3;
		sprite_Orson4.enabled = gameController.plushCount_Orson >= 4;
	}
}
