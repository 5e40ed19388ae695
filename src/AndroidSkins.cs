/*
 * Builds the runner skin catalogue from the sprites in the pokerunners resource folder, four
 * sprites per skin, and persists each skin's lock flag and price through PlayerPrefs. load must
 * run first, because it fills the static skins list and the arrays that setAndroidSkin writes and
 * save stores.
 */
using UnityEngine;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;

public class AndroidSkins {

	private int pricebase = 15000;
	private int r;
	private int contador=0;
	private Sprite[] allandroids;
	private bool[] BlockArray;
	private int[] PriceArray;

	public int SkinDefault;

	/// <summary>
	/// Shared by all instances; each load call replaces it.
	/// </summary>
	public static List<AndroidSkin> skins;


	public void load(){
		skins = new List<AndroidSkin>();
		allandroids = Resources.LoadAll<Sprite> ("pokerunners");
		BlockArray = PlayerPrefsX.GetBoolArray ("Blocks", true, allandroids.Length);
		PriceArray = PlayerPrefsX.GetIntArray ("Prices", 25000, allandroids.Length);
		SkinDefault = PlayerPrefs.GetInt ("SkinDefault", 0);
		// Sprites beyond a multiple of four are left out: ten sprites make two skins.
		for(int i =0;i<allandroids.Length/4;i++){
			AndroidSkin skin = new AndroidSkin();
			for(int j=0;j<4;j++){
				skin.images[j] = allandroids[contador];
				contador++;
			}
			if(!PlayerPrefs.HasKey("SkinDefault")){
				// Random.Range with ints excludes the maximum, so locked skins cost 15000 to
				// 29999.
				r = Random.Range (0, 15000);
				if(i== SkinDefault){
					BlockArray[i] = false;
					PriceArray[i] = 0;
				}else{
					PriceArray[i] = r + pricebase;
				}
			}

			skin.price = PriceArray [i];
			skin.locked = BlockArray [i];
			skins.Add(skin);
		}
		// Storing the key with the prices and locks means later loads keep them.
		save ();
	}

	public AndroidSkin getAndroidSkin(int skin){
		return skins [skin];
	}

	public int getSkinLength(){
		return skins.Count;
	}

	public void setAndroidSkin(AndroidSkin skin, int index){
		skins [index] = skin;
		// Changes reach PlayerPrefs only when save runs.
		BlockArray [index] = skins [index].locked;
		PriceArray [index] = skins [index].price;
	}

	public void save(){
		PlayerPrefsX.SetBoolArray ("Blocks", BlockArray);
		PlayerPrefs.SetInt ("SkinDefault", SkinDefault);
		PlayerPrefsX.SetIntArray ("Prices", PriceArray);
		PlayerPrefs.Save ();
	}

	public class AndroidSkin{
		public Sprite[] images = new Sprite[4];

		public int price;

		public bool locked;
	}
}
