/*
 * Holds one animation frame's sprite texture, atlas entry, horizontal movement and two boolean
 * masks unpacked from bit-packed text assets. The constructor only queues three load requests with
 * AssetLoader, so the sprite, masks and atlas entry stay unset until AssetLoader.Update later
 * calls the setters.
 */
using UnityEngine;

public class AnimationFrame {
	
	private Texture2D sprite;
	private bool[] hitMask;
	private bool[] attackHitMask;
	private float horizontalMovement;
	private AtlasInfo atlasInfo;
	
	public AnimationFrame(string path, string navn) {
		AssetLoader.loadSprite(navn, this);
		AssetLoader.loadHitmask(path,"hitmask"+navn,this);
		AssetLoader.loadAttackHitmask(path,"attack"+navn,this);
	}
	
	public void setSprite(Texture2D sprite) {
		this.sprite = sprite;
	}
	
	public Texture2D getSprite() {
		return sprite;
	}
	
	public void setHorizontalMovement(float hm) {
		horizontalMovement = hm;
	}
	
	public float getHorizontalMovement() {
		return horizontalMovement;
	}
	
	public void setHitMask(TextAsset ta) {
		// Bits unpack least-significant first: bit i of byte k lands at element k*8+i, so a first
		// byte of 0x05 sets elements 0 and 2. An empty asset gives an empty array.
		hitMask = new bool[ta.bytes.Length * 8];
		
		int ctr = 0;
		
		foreach (byte b in ta.bytes) {
			int tempByte = b;
			for (int i = 0; i < 8; i++)
			{
				if ((tempByte & 0x01) > 0)
					hitMask[ctr * 8 + i] = true;
				tempByte = tempByte >> 1;
			}
			
			ctr++;
		}
	}
	
	public bool[] getHitMask() {
		return hitMask;
	}
	
	public void setAttackHitMask(TextAsset ta) {
		// Uses the same bit layout as setHitMask.
		attackHitMask = new bool[ta.bytes.Length * 8];
		
		int ctr = 0;
		
		foreach (byte b in ta.bytes) {
			int tempByte = b;
			for (int i = 0; i < 8; i++)
			{
				if ((tempByte & 0x01) > 0)
					attackHitMask[ctr * 8 + i] = true;
				tempByte = tempByte >> 1;
			}
			
			ctr++;
		}
	}
	
	public bool[] getAttackHitMask() {
		return attackHitMask;
	}
	
	public void setAtlasInfo(AtlasInfo aif) {
		atlasInfo = aif;
	}
	
	public AtlasInfo getAtlasInfo() {
		return atlasInfo;
	}

}
