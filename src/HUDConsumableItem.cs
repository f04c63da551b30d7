/*
 * Base for a HUD button that holds a consumable item's count. Setting Amount stores the count in
 * the item data, saves the profile and updates the label, and a count at or below zero makes the
 * button unplayable. On each unpaused frame the button eases toward a target whose y is the shown
 * or hidden height and whose x comes from Alignment. ConsumeItem removes one and runs the
 * subclass's ItemEffect, but only while the button is playable and AllowToUse agrees.
 */
using UnityEngine;

public abstract class HUDConsumableItem : MonoBehaviour {
	[HideInInspector]
	public ConsumableItemData itemData;
	
	// objetos da interface
	protected UIStateToggleBtn button;
	protected SpriteText text;
	
	// outras variaveis
	protected Transform myTransform;
	protected BoxCollider boxCollider;
	
	protected Vector3 toPosition;

	protected bool playable = true;
	public bool Playable {
		get { return playable; }
		set {
			if (!boxCollider)
				boxCollider = button.GetComponent<BoxCollider>();
			if (boxCollider)
				boxCollider.enabled = value;
			if (value == false)
				button.DisableMe();
			this.playable = value;
		}
	}
	
	public bool Visible {
		// Reads true only once the button is within 0.5 units of its target, so it stays false
		// while the button is still sliding into view.
		get { return (Vector3.Distance(myTransform.position, toPosition) < 0.5f); }
		set { toPosition.y = (value) ? HUDConsumableItensControl.Instance.showPosition : HUDConsumableItensControl.Instance.hidePosition; }
	}
	
	public float Alignment {
		set { toPosition.x = value; }
	}
	
	public int Amount {
		get { return System.Convert.ToInt32(text.Text); }
		set {
			itemData.count = value;
			Profile.Save();
			text.Text = value.ToString();
			if (value <= 0) {
				Playable = false;
			}
		}
	}
	
	void Awake() {
		button = GetComponentInChildren<UIStateToggleBtn>();
		text = GetComponentInChildren<SpriteText>();
		myTransform = transform;
		Visible = false;
		toPosition.z = 10f;
	}
	
	protected virtual void Update() {
		if (GameManager.isPaused()) return;
		
		Move();
	}
	
	protected void Move() {
		myTransform.position = Vector3.Lerp(myTransform.position, toPosition, HUDConsumableItensControl.Instance.moveSpeed * Time.deltaTime);
	}
	
	public void BoughtItem(int amount) {
		if (amount <= 0) return;
		Amount = amount;
		Visible = true;
		if (!Playable) Playable = true;
	}
	
	public void ConsumeItem() {
		if (!playable) return;
		
		if (!AllowToUse()) {
			return;
		}
		
		// The decrement reads the current count back from the label text, and the setter then
		// saves it and may disable the button.
		Amount--;
		ItemEffect();
	}
	
	public virtual bool AllowToUse() {
		if ((Character.Instance.mode != Character.Mode.Running) || RandomEquipInfo.Instance.showing)
			return false;
		return true;
	}
	
	public abstract void ItemEffect();
}
