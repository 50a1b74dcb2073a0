using UnityEngine;

/*
 * PageManager shows one page, larger than the screen, and moves or scrolls it so that a page point
 * lands at the screen's left edge, right edge or centre. Page coordinates are fractions of the
 * page, (0,0) its top-left corner.
 */
public class PageManager : MonoBehaviour {

	public Page page;

	// screen position of the page's top-left corner
	private Vector2 offset;

	private Vector2 scrollFrom;
	private Vector2 scrollTo;
	private float scrollTime;
	private float scrollTimeUsed;
	private bool scrolling = false;

	private AnimatedPage animatedPage;
	private float animTime;

	void Update () {
		if (scrolling) {
			scrollTimeUsed += Time.deltaTime;
			float t = scrollTimeUsed / scrollTime;
			if (t >= 1) {
				t = 1;
				scrolling = false;
			}
			offset.x = scrollFrom.x + (scrollTo.x - scrollFrom.x) * t;
			offset.y = scrollFrom.y + (scrollTo.y - scrollFrom.y) * t;
		}

		if (animatedPage != null) {
			animTime += Time.deltaTime;
		}
	}

	void OnGUI () {
		if (Event.current.type != EventType.Repaint) {
			return;
		}

		// An animation shows its pages in the page's place.
		Texture t = page.bilde;
		if (animatedPage != null) {
			int frame = (int)(animTime * animatedPage.fps);
			if (animatedPage.repeat) {
				frame = frame % animatedPage.pages.Length;
			} else if (frame >= animatedPage.pages.Length) {
				frame = animatedPage.pages.Length - 1;
			}
			t = animatedPage.pages[frame].bilde;
		}

		GUI.DrawTexture(new Rect(offset.x, offset.y, page.bilde.width, page.bilde.height), t);
	}

	// a page point in screen pixels
	public Vector2 screenPosition(float x, float y) {
		return new Vector2(offset.x + x * page.bilde.width, offset.y + y * page.bilde.height);
	}

	public void moveToPosition(float x, float y, PageAnchor anchor) {
		scrolling = false;
		offset = target(x, y, anchor);
	}

	public void scrollToPosition(float x, float y, PageAnchor anchor, float time) {
		if (time <= 0) {
			moveToPosition(x, y, anchor);
			return;
		}
		scrollFrom = offset;
		scrollTo = target(x, y, anchor);
		scrollTime = time;
		scrollTimeUsed = 0;
		scrolling = true;
	}

	public bool isScrolling() {
		return scrolling;
	}

	public void startAnimation(AnimatedPage ap) {
		animatedPage = ap;
		animTime = 0;
	}

	public void stopAnimation() {
		animatedPage = null;
	}

	// the offset that puts page point (x, y) at the anchor's place, halfway down the screen
	private Vector2 target(float x, float y, PageAnchor anchor) {
		float screenX = 0;
		if (anchor == PageAnchor.RIGHT) {
			screenX = Screen.width;
		} else if (anchor == PageAnchor.CENTER) {
			screenX = Screen.width / 2;
		}
		return new Vector2(screenX - x * page.bilde.width, Screen.height / 2 - y * page.bilde.height);
	}
}
