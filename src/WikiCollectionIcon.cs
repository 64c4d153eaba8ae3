/*
 * Displays one collection entry from a Collection_UI and forwards clicks with that record once
 * data has been set.
 */
using UnityEngine;
using Destiny.Game;
using System;

public class WikiCollectionIcon : MonoBehaviour,IDataFill
{
    public UILabel txtName;
    public ItemIcon iconItem;
    public Action<Collection_UI> onClick;
	// Use this for initialization
	void Start ()
	{
	    UIEventListener.Get(gameObject).onClick = OnItemClick;
	}
	
    #region IDataFill
    /// <summary>
    /// Null input and input that is not a Collection_UI are ignored, so the previous data stays in
    /// place.
    /// </summary>
    public void SetData(object obj)
    {
        if (obj==null)return;
        if (obj is Collection_UI)
        {
            data = (obj as Collection_UI);
            SetIcon(data.source);
            SetGray(data.active);
        }    
    }

    #endregion

    private Collection_UI data;
    private void SetIcon(CollectionSource source)
    {
        iconItem.SetCollection(source);
    }

    /// <summary>
    /// Inactive entries show a placeholder instead of the name and gray out the icon. Active ones
    /// show the source name with a normal icon.
    /// </summary>
    private void SetGray(bool active)
    {
        txtName.text = active ? data.source.Name : "?  ?  ?";
        UIHelper.SetGray(iconItem.gameObject, !active,true);
    }


    private void OnItemClick(GameObject go)
    {
        if (onClick != null&& data!=null)
        {
            onClick(data);
        }
    }

	
}
