using UnityEngine;

/// <summary>
/// Anything that collides with this object is moved to SpawnPoint; Start also places Player there.
/// </summary>
public class ResetOnCollision : MonoBehaviour
{
    public GameObject SpawnPoint;
    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        Player.transform.position = SpawnPoint.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnCollisionEnter(Collision collision)
    {
        // The collided object is only moved; its velocity is kept.
        collision.gameObject.transform.position = SpawnPoint.transform.position;
    }
}
