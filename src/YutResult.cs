/*
 * Shows a random throw of yut sticks: Show activates the panel, sets the button label from the
 * throw count, picks one of five outcomes with equal chance, and paints each stick with one of two
 * sprites plus a random tilt. The outcome decides how many sticks get sprites[0]: one, two, three,
 * all, or none.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class YutResult : MonoBehaviour
{
    public Sprite[] sprites;
    public Image[] Yuts;
    public TextMeshProUGUI resultText;
    public TextMeshProUGUI buttonText;

    string[] results = { "도", "개", "걸", "윷", "모" };

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    
    public void Show(int count)
    {
        gameObject.SetActive(true);

        // Counts 0 and 1 get the next-throw label and 2 or more get the results label, so the
        // third throw is treated as the last.
        if (count < 2)
        {
            buttonText.text = "다음 윷 던지기";
        }
        else{
            buttonText.text = "결과 확인하기";
        }

    
        // Integer Random.Range excludes the upper bound, so random is 0 to 4 and each outcome has
        // a one-in-five chance.
        int random = Random.Range(0, 5);

        if (random == 0)
        {
            resultText.text = "도";
            int trueYut = Random.Range(0, Yuts.Length);

            for (int i = 0; i < Yuts.Length; i++)
            {
                if (i == trueYut)
                    Yuts[i].sprite = sprites[0];
                else
                    Yuts[i].sprite = sprites[1];

                // The integer range yields tilts from -30 to 29 degrees around Z.
                int randomeRotation = Random.Range(-30, 30);
                    Yuts[i].transform.localEulerAngles = new Vector3(0, 0, randomeRotation);
            }   
        }
        else if (random == 1)
        {   
            resultText.text = "개";
            int trueYut1 = Random.Range(0, Yuts.Length);
            int trueYut2 = Random.Range(0, Yuts.Length);
            // Redraws until the indices differ, giving two distinct sticks; this needs Yuts to
            // hold at least two entries.
            while (trueYut1 == trueYut2)
            {   
                trueYut2 = Random.Range(0, Yuts.Length);
            }

            
            for (int i = 0; i < Yuts.Length; i++)
            {
                if (i == trueYut1 || i == trueYut2)
                    Yuts[i].sprite = sprites[0];   
                else
                    Yuts[i].sprite = sprites[1];

                int randomeRotation = Random.Range(-30, 30);
                    Yuts[i].transform.localEulerAngles = new Vector3(0, 0, randomeRotation);

            }   
        }
        else if (random == 2)
        {
            resultText.text = "걸";
            int trueYut1 = Random.Range(0, Yuts.Length);
            int trueYut2 = Random.Range(0, Yuts.Length);
            while (trueYut1 == trueYut2)
            {   
                trueYut2 = Random.Range(0, Yuts.Length);
            }
            int trueYut3 = Random.Range(0, Yuts.Length);
            // The third index is redrawn until it matches neither earlier pick, giving three
            // distinct sticks; this needs at least three entries.
            while (trueYut1 == trueYut3 || trueYut2 == trueYut3)
            {   
                trueYut3 = Random.Range(0, Yuts.Length);
            }

                
            for (int i = 0; i < Yuts.Length; i++)
            {
                if (i == trueYut1 || i == trueYut2 || i == trueYut3)
                    Yuts[i].sprite = sprites[0];   
                else
                    Yuts[i].sprite = sprites[1];

                int randomeRotation = Random.Range(-30, 30);
                    Yuts[i].transform.localEulerAngles = new Vector3(0, 0, randomeRotation);
            } 
        }
        else if (random == 3)
        {
            resultText.text = "윷";
            for (int i = 0; i < Yuts.Length; i++)
            {
                // Every stick gets sprites[0] here and sprites[1] in the next outcome, the two
                // extremes of the count.
                Yuts[i].sprite = sprites[0];

                int randomeRotation = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0, 0, randomeRotation);
            }   
        }
        else if (random == 4)
        {
            resultText.text = "모";
            for (int i = 0; i < Yuts.Length; i++)
            {
                Yuts[i].sprite = sprites[1];

                int randomeRotation = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0, 0, randomeRotation);
            }   
            
        }
        
    }
}
