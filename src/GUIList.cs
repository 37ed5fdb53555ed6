/*
 * Fills an NGUI grid with one GUIListItem per data object and lays them out. Both ForceUpdate
 * methods clear the old children, instantiate _prefabItem per item, hand it its object, then place
 * the items in columns and lines, springing them into place in play mode. Afterwards they set
 * repositionNow, call UIGrid.Reposition and reset any UIDraggablePanel above the grid. Clicks
 * reported by items through OnItemSelect reach ReceiverOnSelection.
 */
using UnityEngine;
using System.Linq;

//controling ngui content flow 
public class GUIList : UIGrid
{
	/// <summary>
	/// Holds the last item passed to OnItemSelect, used only to drop repeated selections of the
	/// same item.
	/// </summary>
	private GUIListItem selectedItem { get; set; }

    [SerializeField]
	public GUIListItem _prefabItem;

	private int itemsCount = 0;

	public bool _sorted;
	
	[SerializeField]
	private bool itemsCanBeSelect = false;

	[SerializeField]
	private MonoBehaviour ReceiverOnSelection;

	[SerializeField]
	private bool clearOnStart =  true;

    [SerializeField]
    private bool useCustomArange = true;
			

	/// <summary>
	/// Does nothing when no UIDraggablePanel is among the parents.
	/// </summary>
	void RepositionScrollView()
	{
		var p =GetComponentInParent<UIDraggablePanel>();
		if(p!=null)
			p.ResetPosition();
	}

	public void ForceClear()
	{
		RepositionScrollView();
		if (transform.childCount < 1)
			return;
		// Unparenting first makes childCount drop at once; Destroy only takes effect at frame end,
		// so without it GetChild(0) would keep returning the same child and the loop would not
		// end.
		while (transform.childCount > 0)
		{
			Transform child = transform.GetChild (0);
			Debug.Log ("Removing item " + child.name);
			child.parent = null;
			child.gameObject.SetActive (true);
			GameObject.Destroy (child.gameObject);
			child = null;
		}
		Reposition ();
		RepositionScrollView();
	}
	void Clear ()
	{
		// In play mode Destroy waits until the end of the frame, so the children stay until then;
		// outside play mode they go at once.
		foreach (Transform child in transform.Cast<Transform>().ToList())
		{
			if (Application.isPlaying)
				GameObject.Destroy (child.gameObject);
			else
				GameObject.DestroyImmediate (child.gameObject);
		}
		RepositionScrollView();
	}

	/// <summary>
	/// The sequence is walked twice, once by DB.ConvertToArray for the count and again by the
	/// foreach, so a lazily built sequence is evaluated twice.
	/// </summary>
	public void ForceUpdate2<T>(System.Collections.Generic.IEnumerable<T> _list)
	{
		RepositionScrollView();
		Clear();

		itemsCount = DB.ConvertToArray (_list).Length;

		int widget_counter = 0;

		int widget_processcountline = 0;
        System.Collections.Generic.List<Transform> items = new System.Collections.Generic.List<Transform>();
        foreach (T item in _list)
		{
            GUIListItem a = GameObject.Instantiate(_prefabItem);
            a.transform.parent = transform;
            a.transform.localScale = Vector3.one;
            a.transform.localPosition = Vector3.zero;
            items.Add(a.transform);
			a.ForceUpdate(item);
		}
        // This branch lays out only the items made in this call, so children that Clear has only
        // marked for destruction are not placed.
        if (useCustomArange)
        {
            for (int i = 0, imax = items.Count; i < imax; ++i)
            {
                Transform t = items[i];
                if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

                float z = t.localPosition.z;
                Vector3 v = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * widget_counter, -cellHeight * 0.5f * widget_processcountline, z) :
                    new Vector3(cellWidth * widget_processcountline, -cellHeight * 0.5f * widget_counter, z);

                if (Application.isPlaying)
                {
                    SpringPosition.Begin(t.gameObject, v, 15f);
                }
                else t.localPosition = v;


                // With maxPerLine 0 the counter never wraps, so all items stay on one line.
                // Skipped inactive items do not advance it.
                if (++widget_counter >= maxPerLine && maxPerLine > 0)
                {
                    widget_counter = 0;
                    widget_processcountline++;
                }
            }

        }
        else
        {
            // Walks every child under the grid; in play mode this still includes the ones Clear
            // scheduled for destruction, since they stay until frame end.
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform t = transform.GetChild(i);
                if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

                float z = t.localPosition.z;
                Vector3 v = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * widget_counter, -cellHeight * 0.5f * widget_processcountline, z) :
                    new Vector3(cellWidth * widget_processcountline, -cellHeight * 0.5f * widget_counter, z);

                if (Application.isPlaying)
                {
                    // Spring strength here is 25, while the other branches use 15.
                    SpringPosition.Begin(t.gameObject, v, 25f);
                }
                else t.localPosition = v;


                if (++widget_counter >= maxPerLine && maxPerLine > 0)
                {
                    widget_counter = 0;
                    widget_processcountline++;
                }
            }
        }
        repositionNow = true;
        Reposition();
		RepositionScrollView();
	}

	public void ForceUpdate (Object[] _list)
	{
		// Clear runs before the null check, so a null list leaves the grid empty and logs a
		// warning.
		Clear ();

		if (_list == null) 
		{
			Debug.LogWarning ("List is Empty in " + name);
			return;
		}

		itemsCount = _list.Length;

		int widget_counter = 0;

		int widget_processcountline = 0;
        System.Collections.Generic.List<Transform> items = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < _list.Length; i++)
		{
            Object item = _list[i];
            GUIListItem a = GameObject.Instantiate(_prefabItem);
            a.transform.parent = transform;
            a.transform.localScale = Vector3.one;
            a.transform.localPosition = Vector3.zero;
            items.Add(a.transform);
            a.ForceUpdate(item);
			repositionNow = true;
		}
        if (useCustomArange)
        {
            for (int i = 0, imax = items.Count; i < imax; ++i)
            {
                Transform t = items[i];
                if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

                float z = t.localPosition.z;
                Vector3 v = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * widget_counter, -cellHeight * 0.5f * widget_processcountline, z) :
                    new Vector3(cellWidth * widget_processcountline, -cellHeight * 0.5f * widget_counter, z);

                if (Application.isPlaying)
                {
                    SpringPosition.Begin(t.gameObject, v, 15f);
                }
                else t.localPosition = v;


                if (++widget_counter >= maxPerLine && maxPerLine > 0)
                {
                    widget_counter = 0;
                    widget_processcountline++;
                }
            }

        }
        else
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform t = transform.GetChild(i);
                if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

                float z = t.localPosition.z;
                Vector3 v = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * widget_counter, -cellHeight * 0.5f * widget_processcountline, z) :
                    new Vector3(cellWidth * widget_processcountline, -cellHeight * 0.5f * widget_counter, z);

                if (Application.isPlaying)
                {
                    SpringPosition.Begin(t.gameObject, v, 15f);
                }
                else t.localPosition = v;


                if (++widget_counter >= maxPerLine && maxPerLine > 0)
                {
                    widget_counter = 0;
                    widget_processcountline++;
                }
            }
        }
        repositionNow = true;
        
        Reposition();
		RepositionScrollView();
	}
			
	/// <summary>
	/// Receives messages that GUIListItemSelectable sends upward; clicking the already selected
	/// item forwards nothing.
	/// </summary>
	void OnItemSelect(GUIListItem item)
	{
		if(selectedItem!=item)
		{
			selectedItem = item;
			// DontRequireReceiver keeps a receiver without OnItemSelect from raising an error.
			if(ReceiverOnSelection != null)
			ReceiverOnSelection.SendMessage("OnItemSelect",selectedItem,SendMessageOptions.DontRequireReceiver);
		}
	}
}
