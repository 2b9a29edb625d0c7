/*
 * Builds the level-select screen for the world in GameManager.currentworld. Awake loads saved
 * progress, then Start lays out 30 buttons in blocks of five, a row of three short buttons above a
 * row of two long ones, and names or locks each one from unlock data. Start also adds a boss
 * button in world index 2, spawns the world model and scrolls to the remembered level's block.
 * changeCenterObject and grow share GameManager.currentlevel: a grow stops once another level
 * becomes current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

//Controls choosing levels.
public class ChooseLevel : MonoBehaviour {
	//the content that moves
	public Transform slider;
	public Rigidbody2D sliderrigid;
	private float prevpoint;
	//text values
	public Text text;
	//material to apply if locked
    public Material greyout;
    //color to assign for each world type
    public Color[] color;
    public GameObject[] worlds;
    public Transform worldSpot;
    //items to spawn
    public GameObject item;
    public GameObject longitem;
    public GameObject bossitem;
    //center gameobject for detecting
    private GameObject centerObject;
    public float distanceBetween;
    //arrows
    public SpriteRenderer left;
	//audio for scrolling
	public AudioClip menuScrollSFX;
	public AudioClip buttonFX;
	
	//other
	public string[] names = new string[31];
	/// <summary>
	/// Start replaces names with names2 in world index 1 and with names3 in world index 2; entries
	/// 1 to 30 are level titles, and entry 0 is never read.
	/// </summary>
	public string[] names2 = new string[31];
	public string[] names3 = new string[31];
	public SpriteRenderer right;

    //Change backgrounds
    public Sprite[] backgrounds;
    public SpriteRenderer bg;


    
    public static Color yellow;

    public AudioClip[] music;
    public float friction;


    //establish variables
    void Awake()
    {
        // Must run before Start, so the unlock flags, highscores and current levels hold saved
        // values when the buttons are built.
        GameManager.Load();
        GameManager.configureChallenges();
    }

    void Start()
    {
		//background music 
		if(Music.instance != null && !Music.instance.source.clip.Equals(music[GameManager.currentworld]))
		{
			// The track is swapped and restarted only when a different clip is playing.
			Music.instance.source.clip = music[GameManager.currentworld];
			Music.instance.source.Play();
			Music.instance.source.pitch = 1f;
		}

        if (GameManager.currentworld == 1)
        {
            names = names2;
        } else if (GameManager.currentworld == 2)
        {
            names = names3;
        }
        yellow = new Color(0.8235294f, 0.5921569f, 0);

        bg.sprite = backgrounds[GameManager.currentworld];

		//create all the buttons
        for (int i = 0; i < 30; i++)
        {
            GameObject current = null;
			//handles staggering on grid. The last two of every five items are longs, otherwise, item
            if (i % 5 <= 2) {
                // Slots 0 to 2 of each block: x is -1.8, 0 or 1.8, and y drops two rows per block;
                // i = 7 gives x = 1.8, y = -2*distanceBetween + 3.
                current = Instantiate(item, new Vector3((i%5 - 1) * 1.8f, -(i/5) * 2 * distanceBetween + 3, 0), Quaternion.identity) as GameObject;
            } else {
                // Slots 3 and 4 sit one row below their block's short row, at x = (3 - 3.5)*2.68 =
                // -1.34 or 1.34; i = 8 gives y = -3*distanceBetween + 3.
                current = Instantiate(longitem, new Vector3((i%5-3.5f)*2.68f, (-(i/5)*2-1) * distanceBetween + 3, 0), Quaternion.identity) as GameObject;
            }

            current.name = "" + (i + 1);
            current.transform.parent = slider;

			LevelButton currentButton = current.GetComponent<LevelButton>();
			// Level 1 skips the unlock check, but every level needs a non-null title to open.
			if ((i == 0 || GameManager.unlockedlevels[GameManager.currentworld, i]) && names[(i + 1)] != null)
			{
				currentButton.text2.text = names[(i + 1)];
                // Random.Range(0, 3) yields 0, 1 or 2, so the world colour is scaled by 0.93, 1.08
                // or 1.23; alpha is scaled too, so 1 is added to it afterwards.
                currentButton.image.color = (color[GameManager.currentworld] * (0.93f + Random.Range(0, 3) * 0.15f) + new Color(0, 0, 0, 1));
			}
			else
			{
				currentButton.locked = true;
                currentButton.text2.text = "LOCKED";
                // Grey is scaled by 0.75, 0.87 or 0.99, and the three stars are hidden.
                currentButton.image.color = (Color.gray * (0.75f + Random.Range(0, 3) * 0.12f) + new Color(0, 0, 0, 1));
                currentButton.stars[0].enabled = false;
				currentButton.stars[1].enabled = false;
				currentButton.stars[2].enabled = false;
			}
        }
        //special for n%
        if (GameManager.currentworld == 2)
        {
            int i = 30;
            // Button 31, centred one row below block 5's long row at -11*distanceBetween + 3.
            GameObject current = Instantiate(bossitem, new Vector3(0, -12 * distanceBetween + 3, 0), Quaternion.identity) as GameObject;
            current.name = "" + (i + 1);
            current.transform.parent = slider;

            LevelButton currentButton = current.GetComponent<LevelButton>();
            // Opens when the 30th level of world index 2 scored above 1.
            if (GameManager.highscores[2, 29] > 1)
            {
                currentButton.image.color = (color[GameManager.currentworld] * (0.93f + Random.Range(0, 3) * 0.15f) + new Color(0, 0, 0, 1));
            } else
            {
                currentButton.locked = true;
                currentButton.text2.text = "LOCKED";
                currentButton.image.color = (Color.gray * (0.75f + Random.Range(0, 3) * 0.12f) + new Color(0, 0, 0, 1));
                currentButton.stars[0].enabled = false;
                currentButton.stars[1].enabled = false;
                currentButton.stars[2].enabled = false;
            }
            // Taller content so the extra row can be reached.
            slider.GetComponent<RectTransform>().sizeDelta = new Vector2(5.9f, 29.5f);
        }


        //init world
        GameObject world = Instantiate(worlds[GameManager.currentworld]);
        world.transform.SetParent(worldSpot);
        world.transform.localPosition = Vector3.zero;
        world.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

		//move current container to position
        float pos = (GameManager.currentlevel[GameManager.currentworld] / 5) * 2 * distanceBetween - 3;
        // The opposite of the y of the current block's short row; level 12 gives 12/5 = 2, so pos
        // = 4*distanceBetween - 3.
        slider.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, pos);
    }

    //slide the view area
    void Update()
    {
        //escape to go back
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToWorld();
        }
    }

    //finds the center round to disable (as well as btween)
    private void changeCenterObject(GameObject newCO, int i)
    {
        if (centerObject != null)
        {
            centerObject.transform.localScale = new Vector3(1, 1, 1);
        }

		//play sound
		if(AudioManager.instance != null)
		{	
			AudioManager.instance.playSound(menuScrollSFX);
		}
		
        centerObject = newCO;
        // Writing currentlevel here ends any earlier grow, since each checks that its own index is
        // still current.
        GameManager.currentlevel[GameManager.currentworld] = i;

		StartCoroutine(grow(centerObject.transform, i));
    }

    /// <summary>
    /// Scales t up 5% a frame; from 1 it passes 1.4 after 7 frames (1.05^7 is about 1.41) and snaps
    /// to 1.4, but resets to 1 if another level became current.
    /// </summary>
    IEnumerator grow(Transform t, int i)
    {
        while (t.localScale.x < 1.4f && GameManager.currentlevel[GameManager.currentworld] == i)
        {
            t.localScale = t.localScale * 1.05f;
            yield return null;
        }
        if (GameManager.currentlevel[GameManager.currentworld] == i)
        {
            t.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        } else
        {
            t.localScale = new Vector3(1, 1, 1);
        }
    }

    //pressed start level
    public void pressButton()
    {
		//play sound
		if(AudioManager.instance != null)
		{	
			AudioManager.instance.playSound(buttonFX);
		}

        // Names are 1-based: world index 0, level index 4 loads "level_1_5".
        Application.LoadLevel("level_" + (GameManager.currentworld + 1) + "_" + (GameManager.currentlevel[GameManager.currentworld] + 1));
    }

    public void BackToWorld()
    {
        
		//play sound
		if(AudioManager.instance != null)
		{	
			AudioManager.instance.playSound(buttonFX);
		}

        Application.LoadLevel("worlds");
    }
}
