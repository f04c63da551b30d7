/*
 * Detects taps on scroll list items by raycasting from the main camera at the mouse. On button
 * down over a UIListItem, Update records the item and position; on button up it selects the item
 * and calls its Item or Equipment ClickMe, unless the pointer moved past the list's drag threshold
 * or was released over another item.
 */
using UnityEngine;

public class UIScrollListTapCheck : MonoBehaviour 
{
	private bool pressed;
	private UIListItem itemPressed;
	private Vector3 initPosition;
	private Camera mainCamera;
	private UIScrollList scrollList;
	
	void Start()
	{
		mainCamera = Camera.main;
		scrollList = GetComponent<UIScrollList>();
	}
	
	UIListItem GetListItem()
	{
		Ray ray = mainCamera.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit;
		if( Physics.Raycast( ray, out hit ) )
		{
			UIListItem item = hit.collider.GetComponent<UIListItem>();
			if( item ) return item;
		}
		return null;
	}
	
	void CancelTap()
	{
		itemPressed = null;
		pressed = false;
	}
	
	void Update()
	{
		if( !pressed )
		{
			pressed = Input.GetMouseButtonDown( 0 );
			if( pressed )
			{
				UIListItem item = GetListItem();
				if( !item )
				{
					pressed = false;
					return;
				}
				itemPressed = item;
				initPosition = Input.mousePosition;
			}
		}
		else
		{
			if( Input.GetMouseButtonUp( 0 ) )
			{
				UIListItem itemUnpressed = GetListItem();
				// Squared lengths avoid a square root; e.g. a threshold of 10 cancels any movement
				// over 10 pixels, a squared length above 100.
				if( ( initPosition - Input.mousePosition ).sqrMagnitude > scrollList.dragThreshold * scrollList.dragThreshold || ( itemUnpressed != itemPressed ) )
				{
					CancelTap();
					return;
				}
				
				scrollList.DidSelect( itemPressed );
				scrollList.PointerReleased();

				Item item = itemPressed.GetComponent<Item>();						
				if( item )
				{					
					item.ClickMe();
				}
				else
				{
					Equipment it = itemPressed.GetComponent<Equipment>(); 
					if( it ) 
						it.ClickMe();
				}			
				CancelTap();
			}
		}
	}
}
