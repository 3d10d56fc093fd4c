/*
 * Runs the falling-obstacle game. Awake resets the static score and flags and exposes this
 * instance as obstacleSpawner. StartSpawning repeats SpawnObstacle every spawningTime seconds, and
 * GameOver shows the end buttons. Obstacles are reused from a fixed pool rather than instantiated.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleSpawner : MonoBehaviour {
    public float gameSpeed;

    public static bool gameStarted;

    /// <summary>
    /// Inactive entries are free to reuse; ObstacleScript deactivates an obstacle to return it.
    /// </summary>
    public GameObject[] obstaclePool;
    public float spawningTime;

    public static int points;
    public static bool dead;

    public Text pointsText;
    public GameObject[] buttons;

    public GameObject tapToStartText;
    public static ObstacleSpawner obstacleSpawner;

    void Awake () {
        dead = false;
        gameStarted = false;
        points = 0;
        pointsText.text = points.ToString();
        obstacleSpawner = this;
    }

    public void GameOver () {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].SetActive(true);
        }
    }
    
    public void SpawnObstacle () {
        // Picks left (x -1.4) or right (x 1.4) at even odds, at the spawner's height, using the
        // first inactive pool entry; if every entry is active, nothing spawns.
        int randomLeftRight = Random.Range(0, 2);
        if(randomLeftRight == 0) {
            for (int i = 0; i < obstaclePool.Length; i++) {
                if (obstaclePool[i].activeInHierarchy == false) {
                    obstaclePool[i].transform.position = new Vector2(-1.4f, this.transform.position.y);
                    obstaclePool[i].SetActive(true);
                    break;
                }
            }
        } else {
            for (int i = 0; i < obstaclePool.Length; i++) {
                if (obstaclePool[i].activeInHierarchy == false) {
                    obstaclePool[i].transform.position = new Vector2(1.4f, this.transform.position.y);
                    obstaclePool[i].SetActive(true);
                    break;
                }
            }
        }
    }

    public void StartSpawning() {
        // The first spawn comes after one interval rather than at once, and each call adds its own
        // repeat until StopSpawning cancels them.
        InvokeRepeating("SpawnObstacle", spawningTime, spawningTime);
    }

    public void StopSpawning() {
        CancelInvoke("SpawnObstacle");
    }
}
