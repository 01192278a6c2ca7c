/*
 * Tracks a temperature that falls at temperatureLoseRate per second while inside a "rain" trigger
 * and rises at temperatureGainRate otherwise, clamped between 0 and temperatureMax. Each frame it
 * adjusts the value, then picks one of ten sprites, and reloads the current scene once the value
 * reaches 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Thermometer : MonoBehaviour
{

    private SpriteRenderer spriteR;
    [SerializeField] private Sprite[] temperatureSprites;
    [SerializeField] private float temperature;
    [SerializeField] private float temperatureMax = 10;
    [SerializeField] private float temperatureLoseRate = 1.5f;
    [SerializeField] private float temperatureGainRate = 1f;
    
    private bool isInRain;

    // Start is called before the first frame update
    void Start()
    {
        isInRain = false;
        // Overwrites any serialized starting value, so every run begins at 10.
        temperature = 10;
        spriteR = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        adjustTemperature();
        changeSprite();

        // The clamp floors the value at 0, so this fires on the frame it hits 0. Reloading the
        // active build index restarts the scene.
        if(temperature <= 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void adjustTemperature()
    {
        if(isInRain == true)
        {
            // For example, at 1.5 per second a full 10 drains in about 6.7 seconds of rain.
            temperature = Mathf.Clamp(temperature - temperatureLoseRate * Time.deltaTime, 0, temperatureMax);
        }
        else
        {
            temperature = Mathf.Clamp(temperature + temperatureGainRate * Time.deltaTime, 0, temperatureMax);
        }
    }

    private void changeSprite()
    {
        // At exactly 10 the icon is fully transparent. Any lower value shows it.
        if(temperature == 10)
        {
            spriteR.color = new Color(1, 1, 1, 0);
        }
        else
        {
            spriteR.color = new Color(1, 1, 1, 1);
        }


        // Each one-unit band maps to an index. For example, 3.4 falls in the <=4 band and shows
        // temperatureSprites[3], so the array needs at least ten entries.
        if (temperature <= 1)
        {
            spriteR.sprite = temperatureSprites[0];
        }
        else if (temperature <= 2)
        {
            spriteR.sprite = temperatureSprites[1];
        }
        else if (temperature <= 3)
        {
            spriteR.sprite = temperatureSprites[2];
        }
        else if (temperature <= 4)
        {
            spriteR.sprite = temperatureSprites[3];
        }
        else if (temperature <= 5)
        {
            spriteR.sprite = temperatureSprites[4];
        }
        else if (temperature <= 6)
        {
            spriteR.sprite = temperatureSprites[5];
        }
        else if (temperature <= 7)
        {
            spriteR.sprite = temperatureSprites[6];
        }
        else if (temperature <= 8)
        {
            spriteR.sprite = temperatureSprites[7];
        }
        else if (temperature <= 9)
        {
            spriteR.sprite = temperatureSprites[8];
        }
        else if (temperature <= 10)
        {
            spriteR.sprite = temperatureSprites[9];
        }

    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "rain"))
        {
            // Entering and leaving a "rain" trigger set and clear isInRain. Other triggers leave
            // it unchanged.
            isInRain = true;
        }
        Debug.Log("Triggered");
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "rain"))
        {
            isInRain = false;
        }
    }
}
