/*
 * Owns the villager NPCs and monsters, creating them as children of this object and tracking them
 * in two lists. After Init, a coroutine checks every 5 seconds. While a castle exists and the
 * scene is the main or visit scene, it adds one NPC at the castle door if fewer than the limit are
 * alive. The limit is the castle level plus one. NPCs leave through RemoveNpc, and Clear destroys
 * every child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcManager : MonoSingleton<NpcManager>
{
    /// <summary>
    /// Offset from the castle position to its door; NpcBhv also uses it as a walking target.
    /// </summary>
    public static readonly Vector3 CASTLE_DOOR = new Vector3(0f, 0f, 2.3f);
    private static readonly float CREATE_NPC_TIME_INTERVAL = 5f;

    private static readonly int RANDOM_GENERATE_RANGE = 10;
    private static readonly int RANDOM_GENERATE_CENTER = 25;

    private List<NpcBhv> mNpcs = new List<NpcBhv>();
    private List<MonsterNpcBhv> mMonsters = new List<MonsterNpcBhv>();

    public void Init()
    {
        StartCoroutine(AutoGenerateNpcCoroutine());
    }

    private IEnumerator AutoGenerateNpcCoroutine()
    {
        while (true)
        {
            BuildingInfo castle = BuildingManager.instance.GetCastle();
            if (castle != null)
            {
                if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Main_Scene || SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Visit_State)
                {
                    if (mNpcs.Count < GetNpcLimit())
                    {
                        AddNpc(castle.BuildingTF.position + CASTLE_DOOR);
                    }
                }
            }
            yield return new WaitForSeconds(CREATE_NPC_TIME_INTERVAL);
        }
    }

    public void RandomGenerateNpc()
    {
        int count = GetNpcLimit();
        for (int i = 0; i < count; ++i)
        {
            MAP_CORRD corrd = new MAP_CORRD();
            while (true)
            {
                // Random.Range with ints excludes the upper bound, so both coordinates fall in
                // 15..34. The pick repeats until the SFS_Map cell is non-zero.
                corrd.x = Random.Range(RANDOM_GENERATE_CENTER - RANDOM_GENERATE_RANGE, RANDOM_GENERATE_CENTER + RANDOM_GENERATE_RANGE);
                corrd.y = Random.Range(RANDOM_GENERATE_CENTER - RANDOM_GENERATE_RANGE, RANDOM_GENERATE_CENTER + RANDOM_GENERATE_RANGE);
                if (BuildingManager.instance.SFS_Map[corrd.x, corrd.y] != 0)
                {
                    break;
                }
            }
            Vector3 pos = HelperTool.Map50CorrdToWorldPosi(corrd);
            AddNpc(pos);
        }
    }

    public void AddNpc(Vector3 pos)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("GameObject/soldier/npcParent")) as GameObject;
        obj.transform.parent = transform;
        obj.transform.position = pos;
        NpcBhv npc = obj.AddComponent<NpcBhv>();
        npc.Init(Bhv.EModelType.Sprite);
        mNpcs.Add(npc);
    }

    public void RemoveNpc(NpcBhv npc)
    {
        mNpcs.Remove(npc);
        GameObject.Destroy(npc.gameObject);
    }

    public MonsterNpcBhv AddMonster(int id, Vector3 pos)
    {
        BeastDescribeInfo info = BeastConfig.GetInfo(id);
        // The prefab path comes from the beast config. BuildingPos is set to the spawn point, so
        // the monster wanders around where it was placed.
        GameObject obj = GameObject.Instantiate(Resources.Load("GameObject/monster/" + info.Prefab)) as GameObject;
        obj.transform.parent = transform;
        obj.transform.position = pos;
        MonsterNpcBhv monster = obj.AddComponent<MonsterNpcBhv>();
        monster.DescInfo = info;
        monster.BuildingPos = pos;
        monster.Init(Bhv.EModelType.Mesh);
        mMonsters.Add(monster);
        return monster;
    }

    public void RemoveMonster(MonsterNpcBhv monster)
    {
        mMonsters.Remove(monster);
        GameObject.Destroy(monster.gameObject);
    }

    public void Clear()
    {
        foreach(Transform tf in transform) 
        {
            // Destroy takes effect after the frame, so the child list does not change during this
            // loop.
            Destroy(tf.gameObject);
        }
        mNpcs.Clear();
        mMonsters.Clear();
    }

    public void OnBuildingMove(BuildingBase building)
    {
        foreach (NpcBhv npc in mNpcs)
        {
            npc.OnBuildingMove(building);
        }
    }

    private int GetNpcLimit()
    {
        BuildingInfo castle = BuildingManager.instance.GetCastle();
        if (castle == null)
        {
            return 0;
        }
        int level = castle.BuildingControl.BuildInfo.Level;
        // For example, a level 3 castle allows 4 NPCs.
        return level + 1;
    }
}
