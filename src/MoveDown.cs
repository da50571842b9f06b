using UnityEngine;

/// <summary>
/// Added to the hero by CollObstacle once it is kinematic: carries it straight down each frame
/// until the ground (CollGround) ends the run.
/// </summary>
public class MoveDown : MonoBehaviour
{
    public float speed = 10f;

    void Update()
    {
        if (Modules.gameOver)
        {
            return;
        }
        transform.position -= new Vector3(0f, speed * Time.deltaTime, 0f);
    }
}
