/*
 * Saves the coins on the table to PlayerPrefs as XML under TABLE_STATE and rebuilds them on the
 * next start. saveTableState runs on pause and on quit. For each child of CoinsContainer that
 * holds a CoinController, it records the coin type, the plush index, the child's world pose and
 * the coin's local pose. restoreTableState, called from Start, destroys the container's current
 * children and instantiates the matching bonusDropper prefab for each record, then puts both poses
 * back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


public class TableState : MonoBehaviour {

	// variables

	[System.Serializable]
	public class coinData
	{
		public Vector3 coinPosition;
		public Quaternion coinRotation;
		public Vector3 parentPosition;
		public Quaternion parentRotation;
		public CoinController.CoinType coinType;
		/// <summary>
		/// Read only for plush types, where it selects the prefab from the matching bonusDropper
		/// array.
		/// </summary>
		public int plushIndex;
	}

	public GameObject CoinsContainer;
	public BonusDropper bonusDropper;
	private List <coinData> _coinsData;
	
	private float _initialStateTimeOut = 0.5f;

	void Start()
	{
		restoreTableState();
	}

	void OnApplicationPause (bool pause) {
		// Saving on pause as well covers mobile apps that are closed while in the background
		// without a quit callback.
		if (pause) saveTableState();
	}
	
	public void OnApplicationQuit()
	{
		saveTableState();
	}

	public void restoreTableState()
	{
		// With no saved state, the scene's existing coins are left as they are.
		if (!PlayerPrefs.HasKey("TABLE_STATE"))
		{
			return;
		}
		_coinsData = (List <coinData>)Serializer.XMLToObject(PlayerPrefs.GetString("TABLE_STATE"), typeof(List<coinData>));
		
		foreach (Transform child in CoinsContainer.transform)
		{
			// Destroy takes effect at the end of the frame, so the old children stay briefly
			// alongside the restored ones.
			Destroy(child.gameObject);
		}

		foreach (coinData cD in _coinsData)
		{
			GameObject gO = null;
			// Types not listed here leave gO null, and their records are dropped.
			switch (cD.coinType)
			{
			case CoinController.CoinType.Coin_1:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Coin_restore, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Coin_2:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Coin2, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Coin_3:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Coin3, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Coin_Giant:
				gO = (GameObject)Instantiate (bonusDropper.prefab_CoinGiant, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Egg:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Egg, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Function_Extend:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Function_Extend, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Function_Giant:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Function_Giant, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Function_Shower:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Function_Shower, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Function_Speed:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Function_Speed, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.Function_Wall:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Function_Wall, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.MysteryBox:
				gO = (GameObject)Instantiate (bonusDropper.prefab_Box, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.XP_15:
				gO = (GameObject)Instantiate (bonusDropper.prefab_XP_15, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.XP_30:
				gO = (GameObject)Instantiate (bonusDropper.prefab_XP_30, Vector3.zero, Quaternion.identity);
				break;
			case CoinController.CoinType.XP_50:
				gO = (GameObject)Instantiate (bonusDropper.prefab_XP_50, Vector3.zero, Quaternion.identity);
				break;
            case CoinController.CoinType.Plush_Odie:
                gO = (GameObject)Instantiate(bonusDropper.prefabs_Plush_Odie[cD.plushIndex], Vector3.zero, Quaternion.identity);
                break;
            case CoinController.CoinType.Plush_Arlene:
                gO = (GameObject)Instantiate(bonusDropper.prefabs_Plush_Arlene[cD.plushIndex], Vector3.zero, Quaternion.identity);
                break;
            case CoinController.CoinType.Plush_Orson:
                gO = (GameObject)Instantiate(bonusDropper.prefabs_Plush_Orson[cD.plushIndex], Vector3.zero, Quaternion.identity);
                break;
			}
			if (gO != null)
			{
				CoinController cC = (CoinController) gO.GetComponentInChildren(typeof(CoinController));
				if (cC != null)
				{
					// The parent's world pose is applied first, then the coin's pose relative to
					// it. An object without a CoinController stays at the origin but is still
					// parented.
					gO.transform.position = cD.parentPosition;
					gO.transform.rotation = cD.parentRotation;
					cC.transform.localPosition = cD.coinPosition;
					cC.transform.localRotation = cD.coinRotation;
				}
                gO.transform.parent = CoinsContainer.transform;
			}
		}

	}
	
	public void saveTableState()
	{
		_coinsData = new List<coinData>();

		// Children with no CoinController anywhere beneath them are not saved.
		foreach (Transform child in CoinsContainer.transform)
		{
			CoinController cC = (CoinController) child.GetComponentInChildren(typeof(CoinController));
			if (cC != null)
			{
				coinData cD = new coinData();
				cD.coinType = cC.coinType;
				cD.plushIndex = cC.plushIndex;
				cD.parentPosition = child.position;
				cD.parentRotation = child.rotation;
				cD.coinPosition = cC.transform.localPosition;
				cD.coinRotation = cC.transform.localRotation;
				_coinsData.Add(cD);
			}
		}
		
		PlayerPrefs.SetString("TABLE_STATE", Serializer.ObjectToXML (_coinsData));
		// Writes the prefs to disk immediately rather than waiting for Unity to save them later.
		PlayerPrefs.Save();
	}
}
