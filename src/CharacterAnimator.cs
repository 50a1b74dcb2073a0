using UnityEngine;

/*
 * CharacterAnimator is a class used by a HumanPlayer or AIPlayer to control and hold model animations. CharacterAnimator is responsible for knowing
 * which AnimationFrame is currently at its starting position, as well as what its frame number is. CharacterAnimator calculates how alot time each
 * AnimationFrame is suppose to last and wether or not it should switch to a new AnimationFrame or not. Lastly CharacterAnimator also cares about
 * wether or not a Character is overlapping with another Character, and sending a message back through the CollisionDetector. The CharacterAnimator
 * is divided into four parts; startup, Update(), OnGUI() and helper classes below Update() and OnGUI().
 * 
 * The way the character is being moved is determined by the horizontal press frames.
 */
public class CharacterAnimator : MonoBehaviour {
	public GameBackground background;
	public CollisionDetector collisionDetector;
	
	public AnimationI anim;
	public float positionX;
	public bool flipHorizontally;
	
	private float animTime = 0.0f;
	private bool animationFinished = false;
	
	private int frame = 0;
	private float spriteToScreenRatio = 1.5f;
	private int textureSize;
	
	private Rect spriteUV = new Rect();
	private Rect spriteScreen = new Rect();
	
	private bool aktiv = false;
	
	/* ===============
	 * startup
	 * =============== */
	
	void Start () {
		// Drawn height of a sprite: with a ratio of 1.5, a 720 pixel screen gives 480 pixel
		// sprites.
		textureSize = (int) (Screen.height/spriteToScreenRatio);
	}
	
	/* ===============
	 * Update()
	 * =============== */
	/* Roter gjennom frames. Setter horizontalMovement negativ hvis bildet er horisontalt flippet.
	 * Skulle det da ikke være mulig å komme nærmere på grunn av collision blir horisontal movement nullstillt.*/
	void Update () {
		if (this.anim == null || aktiv == false) {
			return;
		}
		
		//Frame
		AnimationFrame currentFrame = this.anim.getFrame(this.frame);
		
		
		if(this.anim.getFps() > 0)
		{
			float timePerFrame = 1/this.anim.getFps();
			// The frame is derived from elapsed time, not counted, so slow frames skip animation
			// frames instead of slowing the animation.
			this.frame = (int)(this.animTime/timePerFrame);
		}
		
		// Non looped animations hold their last frame and report finished; looped ones rely on
		// getFrame to handle frame numbers past the end.
		if (this.anim.isLooped() == false && this.frame >= this.anim.antallFrames())
		{
			this.frame = this.anim.antallFrames() - 1; 
			this.animationFinished = true;
		}
		
		
		//Movement
		
		float timePerFrame2 = 1/this.anim.getFps();
		float horizontalMovement;
		// The frame's movement is per animation frame, scaled to this frame's time, e.g. 0.01 at
		// 10 fps over 0.05 seconds moves 0.005.
		horizontalMovement = Time.deltaTime * currentFrame.getHorizontalMovement() / timePerFrame2;
		
		// Both branches test a positive value, so any forward movement is stopped when the
		// fighters are within the collision distance.
		if ((this.flipHorizontally == false && horizontalMovement > 0) || 
				(this.flipHorizontally == true && horizontalMovement > 0)) {
			if (collisionDetector.checkCharacterCollision() == true) {
				horizontalMovement = 0.0f;
			}
		}
		
		
		if (this.flipHorizontally == true) horizontalMovement *= -1;
		
		this.positionX += horizontalMovement;
		
		// Keeps each fighter between 10% and 90% of the page.
		if (this.positionX < 0.1f) {
			this.positionX = 0.1f;
		} else if (this.positionX > 0.9f) {
			this.positionX = 0.9f;
		}
		
		this.animTime += Time.deltaTime;
	}
	
	/* ===============
	 * OnGUI()
	 * =============== */
	/* Sjekker for relevant data, og tegner så bildet. Viktig å merke seg
	 * er at bildet flippes når flipHorizontally er satt.*/
	void OnGUI() {
		if (anim == null || aktiv == false) {
			return;
		}
		
		if (Event.current.type != EventType.Repaint) {
			return;
		}
		
		AtlasInfo info = this.anim.getFrame(this.frame).getAtlasInfo();
		
		this.spriteUV.x = info.x;
		// Atlas coordinates are taken as measured from the top, while texture coordinates start at
		// the bottom, so y is flipped.
		this.spriteUV.y = 1-(info.y + info.height);
		this.spriteUV.width = info.width;
		this.spriteUV.height = info.height;
		
		float currentRatio = textureSize/(float) info.originalHeight;
		
		this.spriteScreen.y = Screen.height - currentRatio * info.originalHeight;
		this.spriteScreen.y += (currentRatio * info.originalHeight) * info.topCutOff; 
		this.spriteScreen.height = Screen.height - spriteScreen.y;
		
		if (this.flipHorizontally == false) {
			this.spriteScreen.x = this.background.screenPosition(positionX) - (currentRatio * info.originalWidth)/2;
			this.spriteScreen.x += (currentRatio * info.originalWidth) * info.leftCutOff;
			
			this.spriteScreen.width = currentRatio * this.anim.getFrame(this.frame).getSprite().width*info.width;
			
		} else {
			// When flipped, x starts at the right edge and a negative width mirrors the sprite.
			this.spriteScreen.x = this.background.screenPosition(positionX) + (currentRatio * info.originalWidth)/2;
			this.spriteScreen.x -= (currentRatio * info.originalWidth) * info.leftCutOff;
			
			this.spriteScreen.width = currentRatio * this.anim.getFrame(this.frame).getSprite().width*info.width;
			this.spriteScreen.width *= -1;
		}
		
		GUI.DrawTextureWithTexCoords(this.spriteScreen, this.anim.getFrame(this.frame).getSprite(), this.spriteUV);
		
	}
	
	/* ===============
	 * Lokale metoder til Update() og OnGUI()
	 * =============== */
	
	/* Setter animasjonspillet tilbake til natull */
	public void playAnimation(AnimationI a) {
		this.frame = 0;
		this.animTime = 0.0f;
		this.anim = a;
		this.animationFinished = false;
	}
	
	public bool hasReachedLastFrame() {
		return this.animationFinished;
	}
	
	public bool[] getHitMask() {
		return this.anim.getFrame(this.frame).getHitMask();
	}
	
	public bool[] getAttackHitMask() {
		return this.anim.getFrame(this.frame).getAttackHitMask();
	}
	
	/* Hvor figuren har posisjon i forhold til hele bakgrunnen. */
	public Rect getScreenPosition() {
		int backgroundPos = this.background.screenPosition(this.positionX);
		
		Rect r = new Rect();
		r.x = backgroundPos-this.textureSize/2;
		r.width = textureSize;
		r.height = textureSize;
		// A square of textureSize standing on the bottom of the screen, centred on the fighter's
		// position.
		r.y = Screen.height - r.height;
		return r;
	}
	
	public float getPagePosition() {
		return positionX;
	}
	
	public void activate()
	{
		aktiv = true;
	}
		
	public void deactivate()
	{
		aktiv = false;
	}
}
