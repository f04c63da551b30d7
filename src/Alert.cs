/*
 * Shows native alert dialogs and routes the clicked button back to game logic. A single scene
 * Alert stores itself in a static field on Awake and creates an AlertPlugin. On Start it hooks
 * AlertExit to the plugin's click event, and AlertExit re-raises the clicked button's text through
 * the static OnAlertExit event. Each prompt method subscribes a one-shot handler before showing
 * its dialog; that handler unsubscribes itself first, then compares the button text with localized
 * labels. Every static method needs Awake to have run, since they all go through instance.
 */
using System;
using UnityEngine;

public class Alert : MonoBehaviour 
{
	/// <summary>
	/// Receives the clicked button's text; prompt handlers attach here only for the dialog they
	/// opened.
	/// </summary>
	public static event Action<string> OnAlertExit;

	static Alert instance;
	public AlertPlugin alertPlugin;

	/// <summary>
	/// Set when a consumable is offered and read when its dialog is answered, so the two calls
	/// share this state through the instance.
	/// </summary>
	private bool noCoinsToBuy;
	private ItemData.ItemGroup itemToBuy;

	void Awake()
	{
		instance = this;
		instance.alertPlugin = new AlertPlugin();
	}

	void Start()
	{
		instance.alertPlugin.AddAlertClickEvent( AlertExit );
	}

	void OnDestroy()
	{
		instance.alertPlugin.RemoveAlertClickEvent( AlertExit );
	}

	public static void ShowMessage(string title, string message, string positiveButton)
	{
        instance.alertPlugin.ShowMessage(title, message, positiveButton);
	}
	public static void ShowMessage(string title, string message, string[] _buttons)
	{
		instance.alertPlugin.ShowMessage(title, message, _buttons);
	}
	public static void ShowWaitWindow()
	{
		instance.alertPlugin.ShowWaitWindow();
	}
	public static void HideWaitWindow()
	{
		instance.alertPlugin.HideWaitWindow();
	}
    public static bool NotifyItemsToBuy()
    {
        // Both gates must pass: at least 1500 total coins and at least 900 PlayTime units since
        // the last prompt. For example, 2000 coins with PlayTime 1200 and a last prompt at 200
        // gives a gap of 1000, so the prompt shows.
        if (Profile.TotalCoins < 1500 ||
            Profile.PlayTime - Profile.LastNotifyItemsToBuy < 900)
            return false;

        string title = LanguageManager.GetText("SystemAlert13");
        string message = LanguageManager.GetText("SystemAlert14");

        OnAlertExit += instance.NotifyItemsToBuyClicked;

        // Stamping before showing restarts the cooldown whatever the player answers.
        Profile.LastNotifyItemsToBuy = Profile.PlayTime;

        instance.alertPlugin.ShowMessage(title, message, new string[] { LanguageManager.GetText("Yes"), LanguageManager.GetText("No") });

        return true;
    }
    public static void AskForReview()
    {
        string message = LanguageManager.GetText("SystemAlert11");
        instance.alertPlugin.AskForReview(2, 2, 2, message,string.Empty, PersistentObject.Instance.appPackageName);
    }

	public static void AskToBuyPackage()
	{
        OnAlertExit += instance.AskToBuyPackageClicked;

		string title   = LanguageManager.GetText("SystemAlert15");
		// "#c" in the localized text becomes the coin amount of product index 0, the same product
		// bought when the second button is pressed.
		string message = LanguageManager.GetText("SystemAlert17").Replace( "#c", InAppPurchase.GetProduct(0).Coins.ToString() );
		
		ShowMessage(title, message, new string[]{
			LanguageManager.GetText("SaleAlert6"), 
			LanguageManager.GetText("SaleAlert7")
		});
	}

	public static void AskToBuyConsumable(ItemData.ItemGroup group)
	{
		// Subscribed before the lookup; the failure branch below removes it again so no handler
		// lingers.
		OnAlertExit += instance.AskToBuyConsumableClicked;

		ConsumableItemData item = InventoryDispatcher.ConsumableByType(group);
        if (!item)
        {
            OnAlertExit -= instance.AskToBuyConsumableClicked;
            Debug.LogError("Item consumivel inexistente.");
            return;
        }

		instance.itemToBuy = group;
		// Decided now, not at click time: with 250 coins and a price of 300 this is true, so
		// answering Yes offers the coin package instead of buying.
		instance.noCoinsToBuy = Profile.TotalCoins < item.price;

		string itemName = LanguageManager.GetText(item.itemName);
		string price = item.price.ToString();

		string message = LanguageManager.GetText("BuyItem");
		// "#n" takes the localized item name and "#m" the price.
		message = message.Replace("#n",itemName);
		message = message.Replace("#m",price);

		ShowMessage(LanguageManager.GetText("BuyItemTitle"), message,
					new string[]{ LanguageManager.GetText("No"), LanguageManager.GetText("Yes") });
	}

	private void AlertExit(string button)
	{
		Debug.Log("Alert EXIT");

		if(OnAlertExit != null)
		{
			OnAlertExit(button);
		}
	}

	private void NotifyItemsToBuyClicked(string button)
	{
        OnAlertExit -= NotifyItemsToBuyClicked;

        // Matching is on the localized label text, so a click is recognized only while the
        // language matches the one used to build the dialog.
        if (button.Equals(LanguageManager.GetText("Yes")))
        {
            ResultsManager resultsManager = (ResultsManager) GameObject.FindObjectOfType(typeof(ResultsManager));
            if (resultsManager)
            {
                resultsManager.OpenStore();
            }
        }
	}

	private void AskToBuyPackageClicked(string button)
	{
        // Removed before acting so a later dialog does not trigger this purchase again.
        OnAlertExit -= AskToBuyPackageClicked;

		if(button.Equals( LanguageManager.GetText("SaleAlert7")))
		{
            InAppPurchase.Purchase(0);
		}
	}

	private void AskToBuyConsumableClicked(string button)
	{
		OnAlertExit -= AskToBuyConsumableClicked;

		if(button.Equals( LanguageManager.GetText("Yes")))
		{
			if(noCoinsToBuy)
			{
				// AskToBuyPackage subscribes its handler while OnAlertExit is being raised; a
				// multicast delegate keeps the list it started with, so the new handler waits for
				// the next dialog's click.
				AskToBuyPackage();
			}
			else
			{
				ItemStore.BuyConsumable(itemToBuy);
				ChooseItemManager hudUpdater = (ChooseItemManager) GameObject.FindObjectOfType(typeof(ChooseItemManager));
				hudUpdater.UpdateAllConsumables();
			}
		}
	}
}
