/*
 * Fills one UI row from an achievement record. Spawn(int) looks the record up by position in
 * Achievements.achievements and shows its reward value and a progress fraction. SpawnComplete
 * shows the same record with value and progress cleared and the background tinted with cc.
 * Spawn(Cheevo) takes a record directly and shows its value with a leading plus. Cheevo is the
 * plain record: position, group, texts, reward value, required count and a progress field.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementNode : MonoBehaviour
{

    public int index;
    public Text value;
    public Text name;
    public Text description;
    public Text requirement;
    public Image bg;
    public Color cc;

    public void Spawn(int dex)
    {
        index = dex;
        Cheevo c = Achievements.achievements[index];
        value.text = "" + c.value;
        name.text = c.name;
        description.text = c.description;
        // The coin goal (Hoarder, index 23) is shown against 500 coins.
        if (c.index == 23)
        {
            requirement.text = "" + GameManager.coins + "/500";
        }
        else if (c.requirement > 1)
        {
            // Progress is read from GameManager.achievements by the record's own index and capped
            // at the requirement, so with requirement 10 and a stored count of 14 the row reads
            // 10/10.
            requirement.text = Mathf.Min(GameManager.achievements[c.index], c.requirement) + "/" + c.requirement;
        }
        else
        {
            requirement.text = "";
        }
    }

    public void SpawnComplete(int dex)
    {
        index = dex;
        Cheevo c = Achievements.achievements[index];
        name.text = c.name;
        description.text = c.description;
        value.text = "";
        requirement.text = "";
        bg.color = cc;
    }

    //for level achievements
    public void Spawn(Cheevo c)
    {
        name.text = c.name;
        description.text = c.description;
        value.text = "+" + c.value;
    }
   
}

public class Cheevo
{
    public int index;
    public int group;
    public string name;
    public string description;
    public int value;
    public int requirement;
    public int progress;

    /// <summary>
    /// This constructor always puts the record in group 0.
    /// </summary>
    public Cheevo(int index, string name, string description, int value, int requirement)
    {
        this.index = index;
        this.group = 0;
        this.name = name;
        this.description = description;
        this.value = value;
        this.requirement = requirement;
    }

    public Cheevo(int index, int group, string name, string description, int value, int requirement)
    {
        this.index = index;
        this.group = group;
        this.name = name;
        this.description = description;
        this.value = value;
        this.requirement = requirement;
    }
}
