/*
 * Shows a number as three digit images, clamping anything above 999 and hiding the tens and
 * hundreds images when they would be leading digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberSprite : MonoBehaviour 
{
	public Image units;
	public Image tens;
	public Image hundreds;
	public Sprite[] numberSpriteList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 public void SetNumber(int number)
	{
		int _units = 0;
		int _tens = 0;
		int _hundreds = 0;

        if (number > 999)
        {
            number = 999;
        }

		// e.g. 47 gives units 7 and tens 4 with hundreds hidden; 305 gives 5, 0 and 3 with all
		// three shown.
		if(number < 10)
		{
			_units = number;
            tens.enabled = false;
            hundreds.enabled = false;
        }	
		else
		{
			_units = number % 10;
			_tens = (number % 100) / 10;
			if(number < 100)
			{
                tens.enabled = true;
                hundreds.enabled = false;
            }
			else
			{
				_hundreds = number / 100;
                tens.enabled = true;
                hundreds.enabled = true;
            }
		}
        // All three sprites are set even when hidden; a hidden digit gets sprite 0.
        units.sprite = numberSpriteList[_units];
        tens.sprite = numberSpriteList[_tens];
        hundreds.sprite = numberSpriteList[_hundreds];
	}
}
