/*
 * Copies the inspector-set Chartboost app IDs and signatures for iOS and Android into static
 * fields in Awake, so code without a reference to this component can read them.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostManager : MonoBehaviour
{
	[SerializeField]
	public string IOSAppID;
	
	[SerializeField]
	public string IOSAppSignature;
	
	[SerializeField]
	public string AndroidAppID;
	
	[SerializeField]
	public string AndroidAppSignature;
	
	public GameObject cbPrefab;

	public static string iOSID;

	public static string iOSSign;
	
	public static string AndroidID;
	
	public static string AndroidSign;
    // Use this for initialization
    void Awake()
    {
		iOSID = IOSAppID;

		iOSSign = IOSAppSignature;

		AndroidID = AndroidAppID;
		
		AndroidSign = AndroidAppSignature;
    }
}
