/*
 * Builds and streams a track of blocks under Coantiner, each placed 20 units further along z than
 * the last. The track has two modes. In endless mode (isLevelBase false), the block prefab comes
 * from the difficulty tier matching MoveStage's meters travelled. In level mode, LoadLevelBase
 * lays out one level's prefab list in order and ends it with EndBlock. Blocks is handed to
 * MoveStage by reference, so every add and removal here changes the list it reads. Each later
 * block added through AddBlocks also destroys the oldest one, which keeps the track length steady.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

public class StageSpawner : MonoBehaviour {

	public static StageSpawner Instance;
	public int currentScore;
	public int StartupDepth;
	public GameObject Coantiner;
	public bool isLevelBase;
    public ReferenceObject RefObjects;
    public List<LevelDefuclity> _LevelDifficulty = new List<LevelDefuclity>();
    public List<GameObject> StartUpStages = new List<GameObject>();
    public int Depth = 5;
	public int StartUpBlockNumbers = 5;
	public List<GameObject> Blocks = new List<GameObject>();
	public List<GameObject> PreSpawn = new List<GameObject> ();
    public int LastIndex;
	public int currentLevelNo;
    public bool isLastBlockSpawn=false;
    private void Awake()
    {
        // Awake runs before any Start, so other components can use Instance in their own Start.
        Instance = this;
    }

	void Start () {
        RefObjects = ReferenceObject.Instance;

		if(!isLevelBase)
		{
			StartUpBlock ();
			MoveStage.Instance.Blockes = Blocks;
			MoveStage.Instance.isGameStarted = true;
		}


			
	}

	void Update () {
	}


	public void SpawnStage(){
        AddBlocks(false);
	}


	void StartUpBlock(){
		// Destroyed Unity objects compare equal to null, so this drops them before Last()
		// positions anything.
		Blocks.RemoveAll (m => m == null);
        LevelDefuclity LD = _LevelDifficulty[0];
		MoveStage.Instance.Speed = LD.Speed;
        CharacterController.instance.jumpPower = LD.jumpPower;
        for (int i = 0; i < StartupDepth; i++)
        {
            GameObject G = GameObject.Instantiate(StartUpStages[UnityEngine.Random.Range(0, StartUpStages.Count)]);
            G.transform.position = new Vector3(0, 0, -5);
            if (Blocks.Count != 0)
            {
                // With Blocks empty and StartupDepth 3, the stages land at z = -5, 15 and 35.
                G.transform.position = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);
            }
            G.transform.parent = Coantiner.transform;
            Blocks.Add(G);
        }
		for (int i = 0; i < Depth; i++) {
			// Passing true appends blocks without removing the first one, so the track grows by
			// Depth blocks.
			AddBlocks (true);
		}


	}



	public IEnumerator SpawnNext(){
		yield return null;
	}


	public IEnumerator RemoveFirstBlock(){
		GameObject temp = Blocks.First();
		Blocks.RemoveAt (0);
		Destroy (temp);
		yield return null;
	}

   


    /// <summary>
    /// Blocks must not be empty, since Last() throws on an empty list.
    /// </summary>
    public void AddBlocks(bool isStart = false)
    {
        if (isLevelBase)
        {
            AddLevelBaseBlock();
            return;
        }
        LevelDefuclity LD;

        if (_LevelDifficulty[0].Points > MoveStage.Instance.totalMetersTraveld)
        {
            LD = _LevelDifficulty[0];
        }
        else
        {

            // This takes the first tier whose Points exceed the distance travelled. With tiers at
            // 100 and 300, a distance of 150 picks the second tier, and 400 falls back to the last
            // tier.
            LD = _LevelDifficulty.FirstOrDefault(m => m.Points > MoveStage.Instance.totalMetersTraveld);
            if (LD == null)
            {
                LD = _LevelDifficulty[_LevelDifficulty.Count - 1];
            }
        }

        CharacterController.instance.jumpPower = LD.jumpPower;
        GameObject G = GameObject.Instantiate(LD.BlockPreFabs[UnityEngine.Random.Range(0, LD.BlockPreFabs.Count)]);
        Vector3 pos = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);


        G.transform.parent = Coantiner.transform;
        G.transform.position = pos;
        Blocks.Add(G);


        if (!isStart)
        {
            // StartCoroutine runs RemoveFirstBlock up to its first yield at once, so the oldest
            // block is gone before this call returns.
            StartCoroutine(RemoveFirstBlock());
        }
    }

	public void DeActiveAllTheCollider()
	{
		
		foreach (var item in Blocks) {
			// Iterating a Transform visits only direct children, so the block root and any
			// grandchildren keep their colliders.
			foreach (Transform g in item.transform) {
				if (g.GetComponent<Collider> ()) {
					g.GetComponent<Collider> ().enabled = false;
				}
			}
		}


	}
		
	public void LoadLevelBase(int LevelNo)
	{



        Vector3 pos = new Vector3(0, 0, -5);

        // LevelNo is one-based, while currentLevelNo keeps the zero-based index that
        // AddLevelBaseBlock uses.
        LevelDefuclity LD = _LevelDifficulty[LevelNo - 1];
		currentLevelNo = LevelNo-1;
        GameObject G = GameObject.Instantiate(LD.StartingBlock);
        G.transform.position = pos;
        G.transform.parent = Coantiner.transform;

        Blocks.Add(G);

        foreach (var item in LD.BlockPreFabs) {
			
			GameObject temp = GameObject.Instantiate (item);
			// Instantiate adds "(Clone)" to the name, so restoring the prefab name lets the
			// lookups by name match. When BlockPreFabs holds duplicate names, each lookup consumes
			// a separate instance.
			temp.name = item.name;
			temp.SetActive (false);
			PreSpawn.Add (temp);
        }



		



		for (int i = 0; i < Depth-1; i++) {

			// With Depth 5 and 2 prefabs, indexes 0 and 1 place prefabs, then index 2 places
			// EndBlock and stops the loop.
			if (LD.BlockPreFabs.Count - 1 < i) {
				GameObject E = GameObject.Instantiate(LD.EndBlock);
				E.transform.position = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);
				Blocks.Add(E);
                isLastBlockSpawn = true;
                MoveStage.Instance.Speed = LD.Speed;
                MoveStage.Instance.maxSpeed = LD.MaxSpeed;
                CharacterController.instance.jumpPower = LD.jumpPower;
                MoveStage.Instance.isGameStarted = true;
                MoveStage.Instance.Blockes = Blocks;



                break;
			}
				
			GameObject T = PreSpawn.Find (m=>m.name==LD.BlockPreFabs[i].name);
			PreSpawn.Remove (T);
			T.SetActive (true);
			T.GetComponent<StageBuilderHelper> ().LoadData (i);
			T.transform.position = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);
			T.transform.parent = Coantiner.transform;
			Blocks.Add(T);
			// AddLevelBaseBlock carries on from the next index.
			LastIndex = i + 1;
      
		}

        MoveStage.Instance.Speed = LD.Speed;
        MoveStage.Instance.maxSpeed = LD.MaxSpeed;
        CharacterController.instance.jumpPower = LD.jumpPower;
        MoveStage.Instance.isGameStarted = true;
        MoveStage.Instance.Blockes = Blocks;
		// With 2 prefabs this gives 80: the prefabs plus the start and end blocks, at 20 units
		// each.
		MoveStage.Instance.TotalMeterCanBeTraveled = (LD.BlockPreFabs.Count+2) * 20;
        
    }

    public void AddLevelBaseBlock()
    {
        // Once the end block exists, no further blocks are added or removed.
        if (isLastBlockSpawn)
        {
            return;
        }
        LevelDefuclity LD = _LevelDifficulty[currentLevelNo];

        if (LD.BlockPreFabs.Count-1 < LastIndex)
        {
            GameObject E = GameObject.Instantiate(LD.EndBlock);
            E.transform.position = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);
            Blocks.Add(E);
            isLastBlockSpawn = true;
        }
        else
        {
            // Pre-spawned instances can be destroyed while they wait, and Find on a destroyed
            // entry would hand back a dead object.
            PreSpawn.RemoveAll(m => m == null);
            GameObject G = PreSpawn.Find(m => m.name==(LD.BlockPreFabs[LastIndex].name));
            if (G == null)
            {
                // If no pre-spawned copy is left, a fresh one is created.
                G = GameObject.Instantiate(LD.BlockPreFabs[LastIndex]);
            }
            PreSpawn.Remove(G);
            G.SetActive(true);
            G.GetComponent<StageBuilderHelper>().LoadData(LastIndex);
            G.transform.position = (Blocks.Last().transform.position) + new Vector3(0, 0, 20);
            G.transform.parent = Coantiner.transform;
            Blocks.Add(G);
            LastIndex++;
        }
        StartCoroutine(RemoveFirstBlock());
    }
}
