/*
 * Builds a credits screen. Start loads saved progress, shows steve and the story only when
 * unlockedsmashies[7] is set, and starts spawnSmashies, which lays out every mesh in
 * Resources/SmashyMeshes with a credit label. title saves and loads the worlds scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Credits : MonoBehaviour {

    public GameObject name;
    public GameObject steve;

    public Text text;

    public Text story;

    public string[] smashycredits;

	void Start () {
        GameManager.Load();
	    StartCoroutine(spawnSmashies());
        steve.SetActive(GameManager.unlockedsmashies[7]);
	    if (!GameManager.unlockedsmashies[7]) {
	        text.text = "CREDITS";
            story.text = string.Empty;
	    }
	}

    public void title() {
        GameManager.Save();
        Application.LoadLevel("worlds");
    }

    IEnumerator spawnSmashies() {
         yield return new WaitForSeconds (1);
         Object[] smashies = Resources.LoadAll("SmashyMeshes");
         for (int i = 0; i < smashies.Length; i++) {
             yield return new WaitForSeconds (0.1F);
             GameObject smashy = Instantiate (smashies [i]) as GameObject;
             smashy.transform.parent = transform;
             // Entries alternate sides and step down 1.5 each: i=0 puts the mesh at (-2,-12) and
             // its label at (0.5,-12), and i=1 puts them at (2,-13.5) and (-0.5,-13.5).
             smashy.transform.localPosition = new Vector3 (-2 + 4 * (i % 2), -12 - i * 1.5F, 0);
             GameObject credit = Instantiate(name);
             credit.transform.parent = transform;
             credit.transform.localPosition = new Vector3(0.5F-1*(i%2), -12-i*1.5F,0);
             // smashycredits needs an entry for each loaded resource.
             credit.GetComponent<Text>().text = smashycredits[i];
         }
     }
}
