/*
 * Central point for hit and break effects. Start instantiates one copy each of the normal, brick,
 * fireworks, fire-burst and coin prefabs off-screen at x -20, parents them here and keeps them for
 * reuse. Most effect methods move a copy to the hit position and emit a fixed burst rather than
 * spawning new objects. breakGlass instead instantiates a prefab on each call and destroys it
 * after 3 seconds. Special brick debris and snow are created on first use and reused afterward.
 */
using UnityEngine;


public class ParticleManager : MonoBehaviour {

    public static ParticleManager instance;

    public GameObject breakbrick;
    public GameObject breakbrick2;
    public GameObject breakglass;
    public GameObject breakcoin;
    /// <summary>
    /// Public, yet replaced in Start with the component on the spawned copy.
    /// </summary>
    public ParticleSystem breakcoinInstance;
    public GameObject fireworks;
    ParticleSystem fireworksInstance;
    public GameObject fireboom;
    ParticleSystem fireboomInstance;
    public GameObject normal;
    ParticleSystem normalInstance;

    ParticleSystem breakbrickInstance;
    ParticleSystem whiteInstance;
    ParticleSystem goldInstance;
    ParticleSystem brownInstance;
    ParticleSystem steelInstance;
    public GameObject snow;
    ParticleSystem snowInstance;

    ParticleSystemRenderer breakbrickRenderer;
    public Mesh altbrick;

    /// <summary>
    /// Indexed by brick type in spawnSpecial, so it needs an entry at each type number passed there
    /// (3, 4, 5 and 7).
    /// </summary>
    public Material[] mats;
    public Color[] colors;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        GameObject normalObject = Instantiate(normal, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        normalInstance = normalObject.GetComponent<ParticleSystem>();
        normalObject.transform.SetParent(transform);

        // Assigning the clone back to breakbrick means spawnSpecial later copies this scene
        // instance rather than the prefab, then replaces its material.
        breakbrick = Instantiate(breakbrick, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        breakbrickInstance = breakbrick.GetComponent<ParticleSystem>();
        breakbrickRenderer = breakbrick.GetComponent<ParticleSystemRenderer>();
        breakbrick.transform.SetParent(transform);
        if (LevelStyle.instance != null)
        {
            // Reading renderer.material gives this copy its own material instance, so the level's
            // first colour tints only this debris.
            if (LevelStyle.instance.colors.Length > 0)
                breakbrickRenderer.material.color = LevelStyle.instance.colors[0];
        }

        fireworks = Instantiate(fireworks, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        fireworksInstance = fireworks.GetComponent<ParticleSystem>();
        fireworks.transform.SetParent(transform);

        fireboom = Instantiate(fireboom, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        fireboomInstance = fireboom.GetComponent<ParticleSystem>();
        fireboom.transform.SetParent(transform);

        breakcoin = Instantiate(breakcoin, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        breakcoinInstance = breakcoin.GetComponent<ParticleSystem>();
        breakcoin.transform.SetParent(transform);
    }

    public void breakBrick(Vector3 pos, int i)
    {
        // Every i below 3 uses the plain debris; gold (3) and the others have their own.
        if(i < 3)
        {
            if (breakbrickInstance != null)
            {
                breakbrickInstance.transform.position = new Vector3(pos.x, pos.y, 0);
                breakbrickInstance.Emit(Random.Range(3, 6));
            }
        }
        else if(i == 4)
        {
            spawnSpecial(pos, i, ref whiteInstance);
        }
        else if(i == 3)
        {
            spawnSpecial(pos, i, ref goldInstance);
        }
        else if(i == 5)
        {
            spawnSpecial(pos, i, ref brownInstance);
        }
        else if (i == 7)
        {
            // Types 6 and above 7 match no branch and emit nothing.
            spawnSpecial(pos, i, ref steelInstance);
        }

    }

    /// <summary>
    /// ps is passed by reference, so the system created on first use is stored in the caller's
    /// field, such as whiteInstance or goldInstance. It is then reused on every later break of that
    /// type.
    /// </summary>
    void spawnSpecial(Vector3 pos, int i, ref ParticleSystem ps)
    {
        if(ps != null)
        {
            ps.transform.position = pos;
            ps.Emit(3);
        }
        else
        {
            GameObject ob = Instantiate(breakbrick, pos, Quaternion.identity) as GameObject;
            // sharedMaterial swaps this copy's renderer to the type's material without creating a
            // new material instance.
            ob.GetComponent<ParticleSystemRenderer>().sharedMaterial = mats[i];
            ps = ob.GetComponent<ParticleSystem>();
            ps.transform.SetParent(transform);
            ps.transform.position = pos;
            ps.Emit(3);
        }
    }

    public void breakSnow(Vector3 pos)
    {
        if(snowInstance != null)
        {
            snowInstance.transform.position = pos;
            snowInstance.Emit(4);
        }
        else
        {
            GameObject ob = Instantiate(snow, pos, Quaternion.identity) as GameObject;
            snowInstance = ob.GetComponent<ParticleSystem>();
            snowInstance.transform.SetParent(transform);
            snowInstance.transform.position = pos;
            snowInstance.Emit(4);
        }
    }

    public void fireworkTrampoline(Vector2 pos)
    {
        fireworks.transform.position = pos;
        // The burst takes the multiplier text's current colour and grows with the multiplier: at
        // 1.5 it emits 30 particles.
        fireworksInstance.startColor = GameplayManager.instance.multiplierText.color;
        fireworksInstance.Emit((int)(20 * GameplayManager.instance.scoreMultiplier));
    }

    public void breakGlass(Vector3 pos)
    {
        GameObject bg = Instantiate(breakglass, pos, Quaternion.identity) as GameObject;
        Destroy(bg, 3);
    }

    public void breakCoin(Vector3 pos)
    {
        if(breakcoinInstance != null)
        {
            breakcoinInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            breakcoinInstance.Emit(6);
        }
    }

    public void fireBoom(Vector3 pos)
    {
        if (fireboomInstance != null)
        {
            fireboomInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            fireboomInstance.Emit(20);
        }
    }

    public void normalCollide(Vector2 pos)
    {
        if(normalInstance != null)
        {
            normalInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            normalInstance.Emit(10);
        }
    }

    
}
