using UnityEngine;

/*
 * TekstManager is an object used to write text to the screen 
 * like infoboxes and tekstboxes (only visual should not hold track of buttons)
 */
public class TekstManager : MonoBehaviour {
	
	// required references
	public PageManager pageManager;
	public GUIStyle tekstStyle;


    private void Start()
    {
        // Font size follows screen height, e.g. 4% of a 720 pixel screen gives 28 pixel text.
        tekstStyle.fontSize = (int)(Screen.height * 0.04f);
    }
	/*
	 * textOnPage() writes a text on the page. The anchor defines how the text is 'anchored' 
     * relative to the given position
	 */
	public void textOnPage(float x, float y, PageAnchor anchor, string tekst, Color tekstColor, Color strokeColor)
	{
		// calculate screen x and y position, then adjust according to anchor
		Vector2 screenPos = pageManager.screenPosition(x,y);		
		// Measuring the text lets the anchor shift it: CENTER moves it left by half its width,
		// RIGHT by its full width, LEFT leaves it at the position.
		Vector2 sizeVec = tekstStyle.CalcSize(new GUIContent(tekst));
		if (anchor == PageAnchor.CENTER)
		{
			screenPos.x = screenPos.x - sizeVec.x/2.0f;
		}
		else if (anchor == PageAnchor.RIGHT)
		{
			screenPos.x = screenPos.x - sizeVec.x;
		}

		// write text at position
		visTekst(screenPos.x,screenPos.y,tekst,tekstColor,strokeColor,tekstStyle);
	}
	
	/*
	 * textOnScreen() writes a text on the screen instead of on the page.
	 */
	public void textOnScreen(float x, float y, PageAnchor anchor, string tekst, Color tekstColor, Color strokeColor)
	{
		// calculate screen x and y position, then adjust according to anchor
		Vector2 screenPos = new Vector2(x*Screen.width,y*Screen.height);
		Vector2 sizeVec = tekstStyle.CalcSize(new GUIContent(tekst));
		if (anchor == PageAnchor.CENTER)
		{
			screenPos.x = screenPos.x - sizeVec.x/2.0f;
		}
		else if (anchor == PageAnchor.RIGHT)
		{
			screenPos.x = screenPos.x - sizeVec.x;
		}
		// write text at position
		visTekst(screenPos.x,screenPos.y,tekst,tekstColor,strokeColor,tekstStyle);
	}
	
	// used to actually write the text on the screen
	private void visTekst(float x, float y, string tekst, Color tekstColor, Color strokeColor, GUIStyle style)
	{
		// text outline
		Color currentColor = GUI.contentColor;
		Vector2 sizeVec = style.CalcSize(new GUIContent(tekst));
		// Drawing the text offset one pixel in each of four directions in the stroke color, then
		// once on top, gives a one pixel outline.
		GUI.contentColor = strokeColor;
		GUI.Label(new Rect(x-1,y,sizeVec.x,sizeVec.y),tekst,style);
		GUI.Label(new Rect(x+1,y,sizeVec.x,sizeVec.y),tekst,style);
		GUI.Label(new Rect(x,y-1,sizeVec.x,sizeVec.y),tekst,style);
		GUI.Label(new Rect(x,y+1,sizeVec.x,sizeVec.y),tekst,style);
		
		// text itself
		GUI.contentColor = tekstColor;
		GUI.Label(new Rect(x,y,sizeVec.x,sizeVec.y),tekst,style);
		
		// restore style
		GUI.contentColor = currentColor;
	}
	
}
