/*
 * Static lookup tables for rider selection. countryName and countryFlagName are parallel arrays
 * indexed by a Biker's countryID, so their six entries must stay in the same order, and each
 * playerBiker entry's countryID equals its own index. Age, height and weight are kept as display
 * strings, not numbers.
 */
using UnityEngine;

public struct Biker{
	public string name;
	public int countryID;
	public string age;
	public string height;
	public string weight;
	public Biker(string tempName,int tempCountry,string tempAge,string tempHeight,string tempWeight){
		name = tempName;
		countryID = tempCountry;
		age = tempAge;
		height = tempHeight;
		weight = tempWeight;
	}
}

public class BikerData : MonoBehaviour {
	
	public static string[] countryName = new string[]{
		"Holland",
		"France",
		"Germany",
		"Italy",
		"UK",
		"USA",
	};
	
	public static string[] countryFlagName = new string[]{
		"flag_holland",
		"FRA",
		"GER",
		"ITA",
		"UK",
		"USA",
	};
	
	public static string[] aiNameList = new string[]{
		"Jorge",
		"Marc",
		"Casey",
		"Nicky",
		"Michael",
		"Alex",
		"Roberts",
		"Wayne",
		"Eddie"
	};
	
	/// <summary>
	/// Holds the same names, in the same order, as playerBiker.
	/// </summary>
	public static string[] playerName = new string[]{
		"Freddie",
		"Barry",
		"Phil",
		"Geoff",
		"Leslie",
		"Rossi",
	};
	
	public static Biker[] playerBiker = new Biker[]{
		new Biker("Freddie",0,"25","6'10\"","151"),
		new Biker("Barry",1,"28","5'6\"","140"),
		new Biker("Phil",2,"31","5'8\"","144"),
		new Biker("Geoff",3,"26","5'5\"","137"),
		new Biker("Leslie",4,"29","6'11\"","153"),
		new Biker("Rossi",5,"27","5'4\"","135"),
	};
}
