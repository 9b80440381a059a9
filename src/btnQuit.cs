using UnityEngine;

/// <summary>
/// Changes only the sprite; clicking performs no action.
/// </summary>
public class btnQuit : MonoBehaviour {
	
	// Attributes
	public Sprite normalSpr;
	public Sprite hoverSpr;
	public Sprite clickSpr;
	
	private SpriteRenderer sprRend;
	
	// Operations - - - - - - - - - - - - - - - - - - -
	
	// Use this for initialization
	void Start () {
		if (sprRend == null)
		{
			sprRend = GetComponent<SpriteRenderer>();
		}
	}
	
	// Different Sprites on different mouse actions
	void OnMouseEnter() 
	{
		sprRend.sprite = hoverSpr;
	}
	
	// *** IMPORTANT ***
	// OnMouseOver() is constantly active when mouse is hovering over the button.
	void OnMouseOver()
	{
		
	}
	
	void OnMouseExit() 
	{
		sprRend.sprite = normalSpr;
	}
	
	void OnMouseDown() 
	{
		sprRend.sprite = clickSpr;
	}
	
	void OnMouseUp() 
	{
		sprRend.sprite = hoverSpr;
	}
}
