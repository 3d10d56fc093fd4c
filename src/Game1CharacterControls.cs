/*
 * Moves the character between two lanes. It starts in a random lane, then eases each frame toward
 * the side of the world origin the player taps. The first tap instead starts the shared obstacle
 * spawner and hides the start text.
 */
using UnityEngine;

public class Game1CharacterControls : MonoBehaviour
{
    public float smooth = 3f;
    public Vector3 leftPosition = new Vector3(-1.4f, 0.0f, 0.0f);
    public Vector3 rightPosition = new Vector3(1.4f, 0.0f, 0.0f);
    private Vector3 newPosition; 

    void Awake()
    {
        // The integer Range excludes its upper bound, so this yields 0 or 1, an even pick between
        // lanes.
        int ranNumber = UnityEngine.Random.Range(0, 2);

        if(ranNumber == 0)
        {
            newPosition = leftPosition;
        }
        else
        {
            newPosition = rightPosition;
        }
    }

	void Update()
	{
        if(Input.GetMouseButtonDown(0) && ObstacleSpawner.gameStarted)
        {
            //	screen	世界	座標
            if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x < 0f)
            {
                newPosition = leftPosition;
            }
            else
            {
                newPosition = rightPosition;
            }
        }

        // This runs after the lane check, so the starting tap only starts the game and doesn't
        // also pick a lane.
        if(Input.GetMouseButtonDown(0) == true && ObstacleSpawner.gameStarted == false)
        {
            ObstacleSpawner.obstacleSpawner.StartSpawning();
            ObstacleSpawner.gameStarted = true;
            ObstacleSpawner.obstacleSpawner.tapToStartText.SetActive(false);
        }
    
        transform.position = Vector3.Lerp(transform.position, newPosition, smooth * Time.deltaTime);

        // Lerp only closes a fraction of the gap each frame (3 × 0.016 ≈ 5%), so within 0.03 of an
        // end the position snaps there. For example, x = -1.38 gives -1.41 < -1.4.
        if(transform.position.x - 0.03f < leftPosition.x)
        {
            transform.position = leftPosition;
        }
        else if(transform.position.x + 0.03f > rightPosition.x)
        {
            transform.position = rightPosition;
        }
	}
}
