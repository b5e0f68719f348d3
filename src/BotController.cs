/*
 * Keeps a moving population of pooled bot cars around the player. Init caches the scene nodes and
 * the player, builds a layer-to-BotSet map, and starts a coroutine. Every respawn_cd seconds the
 * coroutine recycles far-away cars and spawns at most one new car. A spawn picks a random ring
 * point around the player, raycasts down to find which BotSet's layer lies there, and pops one of
 * that set's keys from the pool. Cars report destroy, detach and attach events back here, which
 * either recycle them or are re-raised as this class's events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

public class BotController : MonoBehaviour {
    public static BotController Instance;

    public event Action<CarAI> OnDeath;
    public event Action<CarAI> OnInit;
    public event Action<CarAI> OnSpawn;
    public event Action<CarAI> OnEated;

    public GameObject[] nodes;

    public float max_spawn_radius;
    public float min_spawn_radius;

    /// <summary>
    /// Compared with squared distances, so for example 10000 means 100 units from the player.
    /// </summary>
    public float destroy_radius_sqr;

    public int max_objects;
    public float respawn_cd;

    public LayerMask layer_mask;
    public BotSet[] setOfBot;

    /// <summary>
    /// Height above the player at which spawn rays start; with the 1500 cast length, a ray reaches
    /// down to 500 units below the player.
    /// </summary>
    const float _aux_height = 1000;
    MonoPull pull;
    List<NPCNode> objects_spawned;
    /// <summary>
    /// objects_spawned holds the cars currently out in the world, while this list keeps every
    /// pooled object ever wired up, so its event handlers are attached only once.
    /// </summary>
    List<NPCNode> all_inited_npc;
    Transform player;
    /// <summary>
    /// Set as a side effect of AllowedSetOfBots and read by GetRndObject, so a position must be
    /// chosen before an object.
    /// </summary>
    BotSet currentBotSet;

    Dictionary<int, BotSet> botSetDictionary;
    public void Init() {
        Instance = this;
        nodes = GameObject.FindGameObjectsWithTag("Node");
        objects_spawned = new List<NPCNode>();
        all_inited_npc = new List<NPCNode>();
        pull = MonoPull.Instance;
        player = GameManager.instance.playerTransform.transform;

        // The first spawn runs inside StartCoroutine and reads the dictionary.
        FillSetOfBotDictitonary();
        StartCoroutine("cr_SpawnCD");
    }

    void FillSetOfBotDictitonary()
    {
        botSetDictionary = new Dictionary<int, BotSet>();
        foreach(BotSet set in setOfBot)
        {
            // Keyed by layer, so two sets whose sample objects share a layer make Add throw.
            botSetDictionary.Add(set.objectWithAllowedLayer.layer, set);
        }
        
    }

    public List<CarAI> GetSpawnedObjects() {
        // Returns a fresh list, so callers can keep it while the spawned set changes.
        return objects_spawned.Select(i => i.NPC).ToList();
    }

    IEnumerator cr_SpawnCD() {
        WaitForSeconds wfs = new WaitForSeconds(respawn_cd);

        while (true) {
            // Walked from the end, since ReturnInPull removes from the list.
            for (int i = objects_spawned.Count - 1; i >= 0; i--) {
                if ((objects_spawned[i].position - player.position).sqrMagnitude > destroy_radius_sqr && !objects_spawned[i].NPC.dontDestroy) {
                    ReturnInPull(objects_spawned[i]);

                }
            }

            // At most one car is added per tick, so the population refills one respawn_cd at a
            // time.
            if (objects_spawned.Count < max_objects) {
                Spawn();
            }

            yield return wfs;
        }
    }

    void ReturnInPull(NPCNode node) {
        pull.Return(node.obj, node.pull_key);
        objects_spawned.Remove(node);
    }

    void Spawn() {

        bool error;
        Vector3 spawn_pos = GetRndSpawnPosition(out error);

        if (error)
            return;

        string spawn_obj = GetRndObject();

        GameObject obj = pull.Pop(spawn_obj);
        obj.transform.position = spawn_pos;
        CarAI npc = obj.GetComponent<CarAI>();

        // A pooled object seen before keeps its node and subscriptions; only a first-time object
        // gets handlers and fires OnInit, so reuse does not stack duplicate handlers.
        NPCNode npc_node = all_inited_npc.Find(x => x.obj == obj);

        if (npc_node == null) {
            npc_node = new NPCNode(obj, spawn_obj);

            all_inited_npc.Add(npc_node);

            npc.OnDestroy += OnNPCDestroy;
            npc.OnDetached += OnNPCDie;
            npc.OnAttached += OnNPCEaten;

            npc_node.inited = true;

            if (OnInit != null)
                OnInit(npc);
        }

        objects_spawned.Add(npc_node);

        // Runs on every spawn, including reuses, after the car has been positioned.
        npc.Init();

        if (OnSpawn != null)
            OnSpawn(npc);

    }

    public void OnNPCEaten(CarAI sender) {
        // Unknown senders, such as cars already returned to the pool, are ignored.
        NPCNode npc_node = objects_spawned.Find(x => x.obj == sender.gameObject);
        if (npc_node == null)
            return;

        ReturnInPull(npc_node);

        if (OnEated != null)
            OnEated(npc_node.NPC);
    }

    void OnNPCDestroy(CarAI sender) {
        NPCNode npc_node = objects_spawned.Find(x => x.NPC == sender);

        if (npc_node == null)
            return;

        ReturnInPull(npc_node);
    }

    /// <summary>
    /// Only forwards the event; the car stays spawned until it is destroyed, eaten or out of range.
    /// </summary>
    public void OnNPCDie(CarAI sender) {

        if (OnDeath != null)
            OnDeath(sender);

    }

    void Clear() {
        for (int i = 0; i < objects_spawned.Count; i++) {
            pull.Return(objects_spawned[i].obj, objects_spawned[i].pull_key);
        }

        objects_spawned.Clear();
    }

    Vector3 GetRndSpawnPosition(out bool error) {
        error = false;
        Vector2 rnd_circle = new Vector2();

        bool not_min_dist_from_palyer = false;
    
        bool allowedPlane = false;

        RaycastHit hit = new RaycastHit();
        // Shared across both loops, and every candidate uses at least one try, so at most 100
        // picks are made before giving up with error set.
        int max_iter = 100;
        while (!allowedPlane) {
            while (!not_min_dist_from_palyer) {
                rnd_circle =   Random.insideUnitCircle * max_spawn_radius;
                // Keeps only points outside the inner radius: with min 20 and max 50, (10,10)
                // gives 200 < 400 and is retried, while (30,0) gives 900 and passes.
                not_min_dist_from_palyer = (rnd_circle.x * rnd_circle.x + rnd_circle.y * rnd_circle.y) > min_spawn_radius * min_spawn_radius;


                max_iter--;
                if (max_iter <= 0) {
                    error = true;
                    print("Err");
                    return Vector3.zero;
                }
            }

            Vector3 origin = new Vector3(rnd_circle.x, _aux_height, rnd_circle.y) + player.position;


            Ray ray = new Ray(origin, -Vector3.up);
            // A missed ray leaves hit.collider null, which AllowedSetOfBots rejects.
            Physics.Raycast(ray, out hit, 1500, layer_mask);

            allowedPlane = AllowedSetOfBots(hit);

                // Reset so the next outer pass draws a fresh point.
                not_min_dist_from_palyer = false;

           }

      
        return hit.point;
     }

    private bool AllowedSetOfBots(RaycastHit hit)
    {
        if (hit.collider == null)
            return false;

        foreach(BotSet botset in botSetDictionary.Values)
        {
            if (hit.collider.gameObject.layer == botset.objectWithAllowedLayer.layer)
            {
                // Looked up by the same layer, so this is the matching set.
                currentBotSet = botSetDictionary[botset.objectWithAllowedLayer.layer];
                return true;
            }
        }
        return false;
    }
    string GetRndObject() {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be chosen.
        return currentBotSet.keys[Random.Range(0, currentBotSet.keys.Length)];
    }

    public class NPCNode {
        public GameObject obj;
        public string pull_key;
        public bool inited;

        CarAI npc;

        /// <summary>
        /// Read live from the transform, so distance checks follow the car as it moves.
        /// </summary>
        public Vector3 position {
            get {
                return obj.transform.position;
            }
        }

        public CarAI NPC {
            get {
                return npc;
            }
        }

        public NPCNode(GameObject obj, string pull_key) {
            this.obj = obj;
            this.pull_key = pull_key;

            npc = obj.GetComponent<CarAI>();
        }

    }
}
