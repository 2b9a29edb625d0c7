using UnityEngine;

/// <summary>
/// Applies a character's alternate skin once on Awake, then removes itself.
/// </summary>
public class SkinColor : MonoBehaviour {
	public SkinnedMeshRenderer mesh; //assign in inspector (skip if no mesh is the smashy skin)
	public MeshRenderer mesh2; //assign in inspector (skip if no mesh is the smashy skin, skinnedmesh or mesh)

	//if you wish, 1-2 materials can be added to the first or second mesh
	//replace these materials with their corresponding materials in the SkinnedMeshRenderer and/or MeshRenderer slots (in the
	//order they occur in a materials array)
	public Material[] skin;

	//the skinned/skinnedmesh materials can also be set: should be assigned to an entirely new material slot that
	//does not appear in the smashyskins array
	//assign in inspector: the objects in this array will have the extramesh assigned, in no special order,
	//if child object has mesh renderer
	public SkinnedMeshRenderer[] skinextramesh;

	//the mesh materials can also be set: should be assigned to an entirely new material slot that
	//does not appear in the smashyskins array
	//assign in inspector: the objects in this array will have the extramesh assigned, in no special order,
	//if child object has mesh filter
	public MeshRenderer[] extramesh; 

	public Material extraskin;

	// set in inspector of each skinnable smashy. Unique smashy index (same as levelmanager smashy #s)
	public int smashy;

	//set specific smashy's light (optional)
	public Light light;
	public Color c;

	// Use this for initialization
	void Awake () {
		// The skin shows only when activeChallenges for this index is 5 or more.
		if (GameManager.activeChallenges[smashy] >= 5) {
			if (mesh != null) {
				// skin has to list materials in the same order as the renderer's slots.
				mesh.materials = skin;
			}
			if (mesh2 != null) {
				mesh2.materials = skin;
			}

			foreach (MeshRenderer r in extramesh) {
				r.material = extraskin; 
			}
			foreach (SkinnedMeshRenderer r in skinextramesh) {
				r.material = extraskin;
			}

			if (light != null) {
				light.color = c;
			}
			if (smashy == 0) { //if fire smashy, change flame particle to blue
				SmashyFire sf = GetComponent<SmashyFire>();
				if (sf != null) {
					// The blue flame child must exist by this name, or the lookup fails.
					sf.flameemitter = sf.flame.transform.FindChild("OuterCoreBlue").GetComponent<ParticleSystem>();
					sf.flameemitter.gameObject.SetActive(true);
				}
			}
		}
		else if (smashy == 12) { // lag because trail renderer is active on skins revert to normal
			// Index 12 without its skin drops all its trail renderers.
			TrailRenderer[] tr = GetComponentsInChildren<TrailRenderer>();
			for (int i = 0; i < tr.Length; i++) {
				Destroy(tr[i]);
			}
		}
		// Removing the script after Awake stops it from ever running again.
		Destroy(this);
	}
	
}
