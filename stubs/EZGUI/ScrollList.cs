// Stand-in for EZ GUI's scroll list: it keeps its items and selection; nothing scrolls or draws.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject
{
	int Index { get; set; }
	GameObject gameObject { get; }
	void GotFocus();
}

public class UIListItem : UIButton, IUIListObject
{
	public UIScrollList list;
	public bool hasFocus;

	public int Index { get; set; }

	public void GotFocus()
	{
		hasFocus = true;
	}

	protected override void OnInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && list != null)
			list.DidSelect(this);
		base.OnInput(ref ptr);
	}
}

public class UIScrollList : MonoBehaviour
{
	public GameObject[] sceneItems = new GameObject[0];
	public bool touchScroll = true;
	public float dragThreshold = 10;

	List<GameObject> items = new List<GameObject>();
	IUIListObject selected;

	public IUIListObject SelectedItem
	{
		get { return selected; }
	}

	public int Count
	{
		get { return items.Count; }
	}

	public GameObject GetItem(int index)
	{
		return items[index];
	}

	void Start()
	{
		foreach (GameObject item in sceneItems)
			if (item) AddItem(item);
	}

	/// <summary>
	/// The item moves under the list; its list object, when it has one, learns its index.
	/// </summary>
	public IUIListObject AddItem(GameObject item)
	{
		item.transform.parent = transform;
		IUIListObject listObject = (IUIListObject) item.GetComponent(typeof(IUIListObject));
		UIListItem listItem = listObject as UIListItem;
		if (listItem != null) listItem.list = this;
		if (listObject != null) listObject.Index = items.Count;
		items.Add(item);
		return listObject;
	}

	public void ClearList(bool destroy)
	{
		foreach (GameObject item in items)
		{
			if (!item) continue;
			item.transform.parent = null;
			if (destroy) Destroy(item);
		}
		items.Clear();
		selected = null;
	}

	public void SetSelectedItem(int index)
	{
		selected = null;
		if (index >= 0 && index < items.Count)
			selected = (IUIListObject) items[index].GetComponent(typeof(IUIListObject));
	}

	public void DidSelect(IUIListObject item)
	{
		selected = item;
	}

	/// <summary>
	/// Empty in this stub, so releasing a pointer moves nothing; this list never scrolls.
	/// </summary>
	public void PointerReleased()
	{
	}
}
