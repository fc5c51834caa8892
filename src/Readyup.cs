/*
 * Runs the start of a round and chooses which player the enemies chase. StartGame gathers every
 * Player-tagged object, reveals each player's wave-sequence nameplate images, and puts a random
 * target into the static EnemyMovement.target, marking it tagged. While the game runs, Update
 * picks a new target whenever the target becomes null. Pressing K or calling ChangeTarget untags
 * the current target and picks another. PlayerUI reads the static gameStarted flag to start its
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Readyup : MonoBehaviour
{

    public GameObject[] players;                                                        //array of playerObjects
    public Transform[] playerTransforms;                                                //array of player transforms


    private int index;                                                                  //helper int to get target

    public int usersTesting;

    public static bool gameStarted;

    public MusicController theMC;

    GameObject wave1;
    GameObject wave2;
    GameObject wave3;
    GameObject wave4;

    private List<int> myWaveSequence;

    int waveSpriteComp;

    private Transform WaveSequenceUI;
    List<GameObject> ws = new List<GameObject>();


    // Use this for initialization
    void Start()
    {
        // Prefabs are loaded from a Resources folder; the as cast yields null if a path is missing
        // or the asset is not a GameObject.
        wave1 = Resources.Load("WavePrefabs/WaveSequence1") as GameObject;
        wave2 = Resources.Load("WavePrefabs/WaveSequence2") as GameObject;
        wave3 = Resources.Load("WavePrefabs/WaveSequence3") as GameObject;
        wave4 = Resources.Load("WavePrefabs/WaveSequence4") as GameObject;

        theMC = FindObjectOfType<MusicController>();
        // Track 1 plays before the round, and StartGame switches to track 2.
        theMC.SwitchTrack(1);
    }

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.K)) {
			EnemyMovement.target.GetComponent<PlayerSetup>().isTagged = false;
			SetStartTarget();
		}

        // Runs every frame while the target is null, so a destroyed or cleared target is replaced
        // once any Player-tagged object exists.
        if (gameStarted && EnemyMovement.target == null)
        {
            CollectPlayers();
            // With an empty array, Random.Range(0, 0) returns 0 and indexing would fail, so
            // selection waits until a player exists.
            if (players.Length > 0)
            {
                SetStartTarget();
            }
        }
    }

    public void ChangeTarget()
    {
        CollectPlayers();
        // Untagging the current target first leaves it selectable again, so with a single player
        // the same player is targeted again.
        EnemyMovement.target.GetComponent<PlayerSetup>().isTagged = false;
        SetStartTarget();
    }
    public void CollectPlayers()
    {
        //creating an array of players from all the objects with a player tag
        players = GameObject.FindGameObjectsWithTag("Player");

        //an array of transforms of the player objects
        playerTransforms = new Transform[players.Length];

        // The player's name chooses which child is shown: Player 1 shows WaveSequence1, and so on
        // up to Player 4. Any other name is only logged.
        for (int x = 0; x < playerTransforms.Length; x++)
        {
            playerTransforms[x] = players[x].transform;

            if (players[x].transform.name == "Player 1")
            {
                Image[] waveSpritesP1 = players[x].transform.FindChild("Graphics").FindChild("NameplateCanvas").FindChild("WaveSequence1").GetComponentsInChildren<Image>();
                foreach (Image img in waveSpritesP1)
                {
                    img.enabled = true;
                }
            }
            else if (players[x].transform.name == "Player 2")
            {
                Image[] waveSpritesP2 = players[x].transform.FindChild("Graphics").FindChild("NameplateCanvas").FindChild("WaveSequence2").GetComponentsInChildren<Image>();
                foreach (Image img in waveSpritesP2)
                {
                    img.enabled = true;
                }
            }
            else if (players[x].transform.name == "Player 3")
            {
                Image[] waveSpritesP3 = players[x].transform.FindChild("Graphics").FindChild("NameplateCanvas").FindChild("WaveSequence3").GetComponentsInChildren<Image>();
                foreach (Image img in waveSpritesP3)
                {
                    img.enabled = true;
                }
            }
            else if (players[x].transform.name == "Player 4")
            {
                Image[] waveSpritesP4 = players[x].transform.FindChild("Graphics").FindChild("NameplateCanvas").FindChild("WaveSequence4").GetComponentsInChildren<Image>();
                foreach (Image img in waveSpritesP4)
                {
                    img.enabled = true;
                }
            }
            else
            {
                Debug.Log("There is no player 5");
            }
        }
    }

    public void InitialTarget()
    {
        // The integer Random.Range excludes its maximum, so with 3 players index is 0, 1 or 2.
        index = Random.Range(0, players.Length);

        // playerTransforms shares its indexes with players, and CollectPlayers fills both, so it
        // must run first.
        EnemyMovement.target = playerTransforms[index];

        print("Targeting " + EnemyMovement.target.transform.name);

        // isTagged marks the current target so that SetStartTarget skips it.
        EnemyMovement.target.GetComponent<PlayerSetup>().isTagged = true;
    }   

    public void SetStartTarget()
    {
        index = Random.Range(0, players.Length);

        // Draws again until it finds an untagged player; the loop ends only if at least one player
        // has isTagged set to false.
        while (players[index].GetComponent<PlayerSetup>().isTagged)
        {
            index = Random.Range(0, players.Length);
            Debug.Log("reselecting");
        }

        EnemyMovement.target = playerTransforms[index];

        print("Targeting " + EnemyMovement.target.transform.name);

        EnemyMovement.target.GetComponent<PlayerSetup>().isTagged = true;
    }

    public void StartGame()
    {
        CollectPlayers();
        InitialTarget();
        gameStarted = true;
        // Track 2 replaces the pre-round track started in Start.
        theMC.SwitchTrack(2);
    }

    bool CompareSequences()
    {

        // Collects each player's PlayerManager.waveList, then checks the six pairs among entries 0
        // to 3 with Equals. Because indexes up to 3 are read, four players are required.
        List<List<int>> tempLists = new List<List<int>>();
        Debug.Log("players: " + players);
        Debug.Log("players Count: " + players.Length);
            for (int i = 0; i < players.Length; i++)
            {
                tempLists.Add(players[i].GetComponent<PlayerManager>().waveList);
            }
            //compare with opponents waveSequence
            if (tempLists[0].Equals(tempLists[1]))
            {
                return true;
            }
            if (tempLists[0].Equals(tempLists[2]))
            {
                return true;
            }
            if (tempLists[0].Equals(tempLists[3]))
            {
                return true;
            }

            if (tempLists[1].Equals(tempLists[2]))
            {
                return true;
            }
            if (tempLists[1].Equals(tempLists[3]))
            {
                return true;
            }
            if (tempLists[2].Equals(tempLists[3]))
            {
                return true;
            }

            return false;        
    }
}
