/*
 * After Collided is set, blinks the sprite by counting Update frames, each blink gap ten frames
 * longer than the last, then deactivates the object.
 */
using UnityEngine;

public class ObstacleCollide : MonoBehaviour
{
    public bool Collided;
    private int DelTimer;
    private int FlashTime;
    private int Remove;
    // Start is called before the first frame update
    void Start()
    {
        Collided = false;
        DelTimer = 0;
        Remove = 0;
        FlashTime = 60;
    }

    // Update is called once per frame
    void Update()
    {
        if(Collided == true){
            DelTimer++;

            if(DelTimer > FlashTime){
                DelTimer = 0;

                // Checked before Remove++, so nine blinks occur (gaps 61 to 141 frames) and the
                // tenth expiry deactivates.
                if(Remove > 8){
                    gameObject.SetActive(false);
                }

                gameObject.GetComponent<SpriteRenderer>().enabled = !gameObject.GetComponent<SpriteRenderer>().enabled;
                Remove ++;
                FlashTime += 10;
            }
        }
    }
}
