/*
 * Shows the player's coin total and the coin amounts of five purchase packs, and forwards each
 * pack button to InAppPurchase by index 0 to 4. The total label is refreshed whenever
 * InAppPurchase reports a completed purchase. That subscription is held only while this object is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class ButtonManager : MonoBehaviour
{
	public SpriteText totalCoins;
	public float timeToUpdateCurrency = 5.0f;
	
	void Awake()
	{
	}
	
	void Start ()
	{
        totalCoins.Text = Profile.TotalCoins.ToString();
        StartCoroutine(UpdatePrices());        
	}
	
	IEnumerator UpdatePrices()
	{
		yield return null;
			
		string comma = LanguageManager.GetText("Comma");
		
		for (int i = 0; i < 5; i++)
		{
			Product product = InAppPurchase.GetProduct(i);
			// Pack i is looked up as the object named BuyCoins(i+1) with a child named Credits, so
			// pack 0 reads BuyCoins1.
			GameObject root = GameObject.Find("BuyCoins" + (i + 1).ToString());
			SpriteText credits = root.transform.FindChild("Credits").GetComponent<SpriteText>();
			
			string strCredits = product.Coins.ToString();
			int passed = 0;
			// Walks from the right and inserts the localized separator after every third digit.
			// The loop stops before index 0, so the string never starts with a separator. E.g.
			// "1500000" with "," becomes "1500,000", then "1,500,000". Inserting at strIndex
			// leaves the lower indices still to visit unchanged.
			for (int strIndex = strCredits.Length - 1; strIndex > 0; strIndex--)
			{
				passed++;
				if (passed >= 3)
				{
					strCredits = strCredits.Insert(strIndex, comma);
					passed = 0;
				}
			}
						
			credits.Text = strCredits;
		}	
	}
	
	void OnEnable()
	{
		InAppPurchase.OnPurchaseCompleted += UpdateCurrency;
	}
	
	void OnDisable()
	{
		InAppPurchase.OnPurchaseCompleted -= UpdateCurrency;
	}

	void UpdateCurrency(Product product)
	{
		string coins = Profile.TotalCoins.ToString();
		Debug.Log("[ButtonManager] updateCurrency: " + coins + "\n");
		totalCoins.Text = coins;
	}
	
	public void BuyPack1()
	{
		InAppPurchase.Purchase(0);
	}

	public void BuyPack2()
	{
		InAppPurchase.Purchase(1);
	}
	
	public void BuyPack3()
	{
		InAppPurchase.Purchase(2);
	}
	
	public void BuyPack4()
	{
		InAppPurchase.Purchase(3);
	}
	
	public void BuyPack5()
	{
		InAppPurchase.Purchase(4);
	}
	
	public void GetFreeCoins()
	{

	}
}
