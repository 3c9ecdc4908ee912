/*
 * Raises one flag for each credit the slot machine holds and lowers the rest, easing every flag
 * toward its target each frame. setMaterial gives all flags one material chosen by wall mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlagsController : MonoBehaviour {

	public SlotMachine slotMachine;
	public List<Transform> flagTransforms;
	public List<MeshRenderer> flagRenderers;
	public Material matNormal;
	public Material matOdie;
	public Material matArlene;
	public Material matOrson;
	private List<Vector3> _origPos;

	void Start () {
		_origPos = new List<Vector3>();
		foreach (Transform tf in flagTransforms) {
			_origPos.Add(tf.position);
		}
	}

	void Update () {
		for (int i = 0; i < flagTransforms.Count; i++) {
			Vector3 targetPos = _origPos[i];
			// Flag i stays up only while _credits exceeds i. With 3 credits, flags 0 to 2 stay at
			// their start positions and the others sink 2.5 units.
			if (slotMachine._credits <= i) {
				targetPos += Vector3.down * 2.5f;
			}
			// Lerping by deltaTime*5 closes a share of the remaining gap each frame, so flags ease
			// into place instead of snapping.
			flagTransforms[i].position = Vector3.Lerp(flagTransforms[i].position, targetPos, Time.deltaTime*5);
		}
	}

	public void setMaterial(WallController.wallMode mode) {
		Material mat = null;
		if(mode == WallController.wallMode.Normal) {
			mat = matNormal;
		}
		if(mode == WallController.wallMode.Odie) {
			mat = matOdie;
		}
		if(mode == WallController.wallMode.Arlene) {
			mat = matArlene;
		}
		if(mode == WallController.wallMode.Orson) {
			mat = matOrson;
		}
		
		// The loop counts over flagTransforms, so flagRenderers needs at least as many entries.
		for(int i = 0; i < flagTransforms.Count; i++) {
			flagRenderers[i].renderer.material = mat;
		}
	}
}
