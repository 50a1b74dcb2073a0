using UnityEngine;

// En side i tegneserien: bildet som PageManager viser
[System.Serializable]
public class Page {
	public Texture bilde;
}
