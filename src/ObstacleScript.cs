/*
 * Moves one pooled obstacle down at the spawner's gameSpeed. Touching the Player ends the run;
 * reaching the ObstacleDestroyer scores a point and returns the obstacle to the pool by
 * deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleScript : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D coll) {
        if(coll.tag == "Player") {
            ObstacleSpawner.dead = true;
            ObstacleSpawner.obstacleSpawner.StopSpawning();
            ObstacleSpawner.obstacleSpawner.GameOver();
            Destroy(coll.gameObject);
        }
        else if(coll.tag == "ObstacleDestroyer" && !ObstacleSpawner.dead) {
            ObstacleSpawner.points++;
            ObstacleSpawner.obstacleSpawner.pointsText.text = ObstacleSpawner.points.ToString();
            // Every tenth point speeds the game up 1.2x and shortens the spawn interval by the
            // same factor, restarting the repeat so the new interval takes effect; for example,
            // speed 5 becomes 6 and interval 1.2 becomes 1. Growth stops once speed reaches 10.
            if (ObstacleSpawner.points % 10 == 0 && ObstacleSpawner.obstacleSpawner.gameSpeed < 10f) {
                ObstacleSpawner.obstacleSpawner.gameSpeed = (ObstacleSpawner.obstacleSpawner.gameSpeed * 1.2f);
                ObstacleSpawner.obstacleSpawner.spawningTime = ObstacleSpawner.obstacleSpawner.spawningTime / 1.2f; 
                ObstacleSpawner.obstacleSpawner.StopSpawning();
                ObstacleSpawner.obstacleSpawner.StartSpawning();
            }
            this.gameObject.SetActive(false);
        }
    }

    void Update() {
        if (this.gameObject.activeInHierarchy == true) {
            transform.position -= new Vector3 (0, Time.deltaTime * ObstacleSpawner.obstacleSpawner.gameSpeed, 0);
        }
    }
}
