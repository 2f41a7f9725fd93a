/*
 * Builds the level once, in Awake, from the saved "Level" value. It first sets the node count and
 * obstacle chances from that value. It then seeds Random with the value, so a given level always
 * gets the same layout, and places a chain of nodes, each hop turning 0 or 60 degrees either way.
 * Gaps get box containers and a gradient piece; some hops are doubled with an obstacle midway;
 * inner nodes may get a node obstacle and a coin; the last node is the finish. If no free spot
 * turns up in 500 tries, everything is cleared and generated again. The player then walks the
 * chain through GetNextNode.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour {
    [Header("Settings")]
    [SerializeField]
    private int nodeCount = 3;
    [SerializeField]
    private float distance = 5f;
    [Header("Obstacles")]
    [Range(0, 100)]
    [SerializeField]
    private int nodeObstacleProbability = 80;
    [Range(0, 100)]
    [SerializeField]
    private int obstacleProbability = 50;
    private int levelSeed = 1;
    [Header("Prefabs")]
    [SerializeField]
    private GameObject gradientPrefab;
    [SerializeField]
    private GameObject nodePrefab;
    [SerializeField]
    private GameObject finishPrefab;
    [SerializeField]
    private GameObject boxContainer;
    [SerializeField]
    private GameObject coinPrefab;
    [SerializeField]
    private GameObject[] nodeObsatcles;
    [SerializeField]
    private GameObject[] obstaclePrefabs;
    /// <summary>
    /// Nodes in path order; GetNextNode hands them out by index.
    /// </summary>
    private List<Transform> nodes = new List<Transform>();
    private List<Transform> obstacles = new List<Transform>();
    /// <summary>
    /// How many nodes GetNextNode has handed out; the next call returns nodes[lastNodeGiven].
    /// </summary>
    private int lastNodeGiven = 0;
    private void Awake() {
        levelSeed = PlayerPrefs.GetInt("Level", 1);
        SetDifficulty();
        GenerateLevel();
    }
    /// <summary>
    /// Below level 10, difficulty grows linearly. For example, level 3 gives 3 nodes and a 30%
    /// chance for each obstacle type, and level 1 gives 2 nodes (the minimum) and 10%. From level
    /// 10 on, values are fixed at 15 nodes, 100% and 80%.
    /// </summary>
    private void SetDifficulty() {
        if(levelSeed < 10) {
            nodeCount = levelSeed;
            // At least two nodes are needed so there is a start and a separate finish.
            if(nodeCount < 2) {
                nodeCount = 2;
            }
            nodeObstacleProbability = (int)((levelSeed * 100) / 10.0f);
            obstacleProbability = (int)((levelSeed * 100) / 10.0f);
        }
        else {
            nodeCount = 15;
            nodeObstacleProbability = 100;
            obstacleProbability = 80;
        }
    }
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so looping over childCount by index still
    /// reaches every child. The lists are cleared at once, though.
    /// </summary>
    private void Clear() {
        for(int i = 0; i < nodes.Count; ++i) {
            Destroy(nodes[i].gameObject);
        }
        nodes.Clear();
        for(int i = 0; i < obstacles.Count; ++i) {
            Destroy(obstacles[i].gameObject);
        }
        obstacles.Clear();
        for(int i = 0; i < transform.childCount; ++i) {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
    private void GenerateLevel() {
        // Reset so that a regenerated level is handed out from its first node again.
        lastNodeGiven = 0;
        Random.InitState(levelSeed);
        Vector3 previousPosition = Vector3.zero;
        bool isForce = false;
        for(int i = 0; i < nodeCount; ++i) {
            Vector3 spawnPosition = Vector3.zero;
            GameObject spawnObject;
            if(i == 0) {
                spawnPosition = Vector3.zero;
            }
            else {
                // The percentage is compared against 0..99, so 100 always places an obstacle and 0
                // never does.
                bool isObstacle = (Random.Range(0, 100) < obstacleProbability);
                int k = 500;
                while(true) {
                    // Obstacle hops are twice as long, leaving room for the obstacle in the
                    // middle.
                    spawnPosition = RandomPointOnHexagon(previousPosition, isObstacle ? distance * 2 : distance);
                    bool noHit = true;
                    for(int j = 0; j < nodes.Count; ++j) {
                        // The three hexagon directions can bend back toward earlier nodes, so a
                        // candidate too close to any placed node is rejected and redrawn.
                        if(Vector3.Distance(spawnPosition, nodes[j].position) < distance) {
                            noHit = false;
                        }
                    }
                    k--;
                    if(noHit == false) {
                        if(k > 0) {
                            continue;
                        }
                        else {
                            // After 500 rejected draws, pushing i past nodeCount ends the loop
                            // after this pass, and isForce triggers a full regeneration below.
                            i = nodeCount + 1;
                            isForce = true;
                        }
                    }
                    break;
                }

                if(isObstacle) {
                    GenerateObstacle(previousPosition, spawnPosition);

                    if(i > 0) {
                        Vector3 forward1 = (previousPosition - spawnPosition).normalized;
                        // Covers the far half of a doubled gap. With distance 5, the hop is 10
                        // long; this box sits 7.5 from the new node, the regular box 2.5 from it,
                        // and the obstacle at 5.
                        GameObject obstacleBox = Instantiate(boxContainer, spawnPosition + forward1 * distance * 1.5f, Quaternion.identity, transform);
                        obstacleBox.transform.right = forward1;
                    }
                }
            }
            if(i > 0) {
                // Points from the new node back to the previous one; each box's right axis is
                // aligned to it.
                Vector3 forward = (previousPosition - spawnPosition).normalized;
                GameObject tempBox = Instantiate(boxContainer, spawnPosition + forward * distance * 0.5f, Quaternion.identity, transform);
                tempBox.transform.right = forward;
                // Subtracting the back-pointing direction places the gradient 0.8 past the
                // previous node, toward the new one.
                GameObject gradientObject = Instantiate(gradientPrefab, previousPosition - forward * 0.8f, Quaternion.identity, transform);
                gradientObject.transform.right = forward;

            }
            // The final index becomes the finish instead of a regular node.
            if(i == nodeCount - 1) {
                spawnObject = Instantiate(finishPrefab, spawnPosition, Quaternion.identity, transform);
            }
            else {
                spawnObject = Instantiate(nodePrefab, spawnPosition, Quaternion.identity, transform);
                // The start node gets neither a node obstacle nor a coin.
                if(i > 0) {
                    NodeObstacle(spawnPosition);

                    Instantiate(coinPrefab, spawnPosition, Quaternion.identity, transform);

                }
            }

            previousPosition = spawnPosition;
            nodes.Add(spawnObject.transform);
        }

        // Clear destroys all that the failed attempt placed before the level is generated again.
        if(isForce) {
            Clear();
            GenerateLevel();
        }

    }

    private void NodeObstacle(Vector3 position) {
        // Same 0..99 comparison as the hop obstacles, so 100 always spawns one.
        if(Random.Range(0, 100) < nodeObstacleProbability) {
            int index = Random.Range(0, nodeObsatcles.Length);
            Instantiate(nodeObsatcles[index], position, Quaternion.identity, transform);
        }
    }

    private void GenerateObstacle(Vector3 posA, Vector3 posB) {
        // Placed at the midpoint of the hop and faced along it. It is tracked so that Clear and
        // the gizmos can reach it.
        Vector3 position = (posB + posA) / 2;
        GameObject spawnedObstacle = Instantiate(obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)], position, Quaternion.identity, transform);
        spawnedObstacle.transform.forward = (posB - posA).normalized;
        obstacles.Add(spawnedObstacle.transform);
    }

    private Vector3 RandomPointOnCircle(float radius) {
        Vector2 point = Random.insideUnitCircle.normalized * radius;
        return new Vector3(point.x, 0, point.y);
    }

    private Vector3 RandomPointOnHexagon(Vector3 previousPosition, float distance) {
        Vector3 point = Vector3.zero;
        // Integer Random.Range excludes 2, so the angle is -60, 0 or 60 degrees. The x component
        // is then at least 0.5, so the path always advances along +x.
        float angle = Random.Range(-1, 2) * 60 * Mathf.Deg2Rad;
        point = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
        point = previousPosition + point.normalized * distance;
        return point;
    }

    /// <summary>
    /// Editor-only view: blue spheres and lines trace the node chain, red spheres mark the hop
    /// obstacles.
    /// </summary>
    private void OnDrawGizmos() {
        if(nodes != null) {
            Gizmos.color = Color.blue;
            for(int i = 0; i < nodes.Count; ++i) {
                Gizmos.DrawSphere(nodes[i].position, 0.1f);
                if(i > 0) {
                    Gizmos.DrawLine(nodes[i - 1].position, nodes[i].position);
                }
            }
            Gizmos.color = Color.red;
            for(int i = 0; i < obstacles.Count; ++i) {
                Gizmos.DrawSphere(obstacles[i].position, 0.1f);
            }
        }
    }

    /// <summary>
    /// Reports progress before advancing, then returns the next node. For 3 nodes, successive calls
    /// return nodes 0, 1 and 2. A fourth call reports the win through GameOver(true) and returns
    /// node 2 again.
    /// </summary>
    public Transform GetNextNode() {
        Singleton<GameManager>.Instance.UpdateProgress((lastNodeGiven - 1), (nodeCount - 1));
        if(lastNodeGiven < nodeCount) {
            lastNodeGiven++;

        }
        else {

            Singleton<GameManager>.Instance.GameOver(true);
        }

        return nodes[lastNodeGiven - 1];
    }
}
