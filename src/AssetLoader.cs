/*
 * Collects sprite and hitmask load requests from AnimationFrame constructors in a static queue and
 * drains it a few at a time in Update. Sprites are resolved through a static atlas dictionary that
 * Start fills from text files. Both collections are static and shared by every instance, and
 * atlasLoaded keeps a later instance's Start from parsing the atlases again. isFinished reports an
 * empty queue, and the remaining static helpers load whole textures straight from fixed resource
 * folders.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class SpriteAtlas {
	public string spriteAtlasPath;
	public string spriteAtlasName;
}

/// <summary>
/// One queued load request; path is left empty for sprites because their folder comes from the
/// atlas entry instead.
/// </summary>
public class AssetInfo {
	public AssetType assetType;
	public string path;
	public string filnavn;
	public AnimationFrame af;
	
	public AssetInfo(AssetType assetType, string path, string filnavn, AnimationFrame af) {
		this.assetType = assetType;
		this.path = path;
		this.filnavn = filnavn;
		this.af = af;
	}
}

/// <summary>
/// Parsed fields of one atlas line; path is the atlas's resource folder, and bildeID is the texture
/// loaded from that folder.
/// </summary>
public class AtlasInfo {
	public string bildeID;
	public float x;
	public float y;
	public float width;
	public float height;
	public float leftCutOff;
	public float topCutOff;
	public int originalWidth;
	public int originalHeight;
	public string path;
}

public class AssetLoader : MonoBehaviour {
	
	public SpriteAtlas[] spriteAtlasList;
	private static Queue<AssetInfo> assets = new Queue<AssetInfo>();
	
	private static Dictionary<string, AtlasInfo> spriteAtlas = new Dictionary<string, AtlasInfo>();
	private static bool atlasLoaded = false;
	
	// Use this for initialization
	void Start () {
		// Once any instance has loaded the atlases, the static flag skips the loop, so keys are
		// not added a second time and Dictionary.Add does not throw.
		for (int i = 0; i < spriteAtlasList.Length && !atlasLoaded; i++)
		{
			loadSpriteAtlas(spriteAtlasList[i].spriteAtlasPath,spriteAtlasList[i].spriteAtlasName);
		}
		
		atlasLoaded = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (assets.Count == 0) return;
		
		// Each call stops after 500000 ticks (50 ms at 100 ns per tick), after five requests, or
		// when the queue empties, whichever comes first, which spreads loading over several
		// frames.
		long startTicks = System.DateTime.Now.Ticks;
		int countLoaded = 0;
		
		try {
			while ((System.DateTime.Now.Ticks - startTicks) < 500000 && assets.Count > 0 && (countLoaded < 5)) {
				
				AssetInfo ai = assets.Dequeue();
				countLoaded++;
				
				if (ai.assetType == AssetType.SPRITE) {
					AtlasInfo ainfo;
					spriteAtlas.TryGetValue(ai.filnavn, out ainfo);
					
					// The request is already dequeued, so a missing atlas key drops it for good,
					// and the rest of this frame's batch waits for the next Update.
					if (ainfo == null)
					{
						print("Error, missing sprite: "+ai.filnavn);
						return;
					}
					
					Texture2D t = (Texture2D)Resources.Load(ainfo.path + "/" + ainfo.bildeID);
					ai.af.setSprite(t);
					
					ai.af.setAtlasInfo(ainfo);
				} else {
					Object o = Resources.Load(ai.path + "/" + ai.filnavn);
					// A hitmask resource that does not exist is skipped, leaving that frame's mask
					// null.
					if (o != null) {
						if (ai.assetType == AssetType.HITMASK) {
							ai.af.setHitMask((TextAsset)o);
						} else if (ai.assetType == AssetType.ATTACK_HITMASK) {
							ai.af.setAttackHitMask((TextAsset)o);
						}
					}
				}
			}
		} catch (System.Exception e) {
			// Any exception ends this frame's batch; the failing request was already dequeued and
			// is not retried.
			print("Error loading asset: " + e.Message);
		}
	}
	
	public static void loadSprite(string filnavn, AnimationFrame af) {
		assets.Enqueue(new AssetInfo(AssetType.SPRITE,string.Empty,filnavn,af));
	}
	
	public static void loadHitmask(string path, string filnavn, AnimationFrame af) {
		assets.Enqueue(new AssetInfo(AssetType.HITMASK,path,filnavn,af));
	}
	
	public static void loadAttackHitmask(string path, string filnavn, AnimationFrame af) {
		assets.Enqueue(new AssetInfo(AssetType.ATTACK_HITMASK,path,filnavn,af));
	}
	
	/// <summary>
	/// Also true before anything has ever been queued.
	/// </summary>
	public static bool isFinished() {
		return assets.Count <= 0;
	}
	
	public static Texture2D loadBackground(string navn) {
		// Returns null when no resource exists at that path; the cast throws if the resource is
		// not a Texture2D.
		Object o = Resources.Load("Backgrounds/"+navn);
		if (o != null)
			return (Texture2D)o;
		
		return null;
	}
	
	public static Texture2D loadCharacterIntroduction(string navn) {
		Object o = Resources.Load("SelectCharacter/" + navn);
		if (o != null)
			return (Texture2D)o;
		
		return null;
	}
	
	public static Texture2D loadCharacterVSscreen(string navn) {
		// Reads from the same SelectCharacter folder as the introduction image.
		return loadCharacterIntroduction(navn);
	}
	
	/// <summary>
	/// Each atlas line must hold exactly 10 space-separated fields: key, image id, x, y, width,
	/// height, left cut, top cut, original width, original height; decimals take a point in any
	/// locale. Other lines are ignored. A repeated key throws from Dictionary.Add.
	/// </summary>
	public static void loadSpriteAtlas(string path, string navn) {
		// A missing resource makes ta null, so reading ta.text throws.
		TextAsset ta = (TextAsset)Resources.Load(path + "/" + navn);
		string tekst = ta.text;
		string[] linjer = tekst.Split('\n');
		for (int i = 0; i < linjer.Length; i++) {
			string[] parts = linjer[i].Split(' ');
			if (parts.Length == 10) {
				AtlasInfo ai = new AtlasInfo();
				ai.bildeID = parts[1];
				ai.x = float.Parse(parts[2], CultureInfo.InvariantCulture);
				ai.y = float.Parse(parts[3], CultureInfo.InvariantCulture);
				ai.width = float.Parse(parts[4], CultureInfo.InvariantCulture);
				ai.height = float.Parse(parts[5], CultureInfo.InvariantCulture);
				ai.leftCutOff = float.Parse(parts[6], CultureInfo.InvariantCulture);
				ai.topCutOff = float.Parse(parts[7], CultureInfo.InvariantCulture);
				ai.originalWidth = int.Parse(parts[8]);
				ai.originalHeight = int.Parse(parts[9]);
				ai.path = path;
				
				spriteAtlas.Add(parts[0],ai);
			}
		}
	}
}
