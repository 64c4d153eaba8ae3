/*
 * A list cell for a pet. SetData keeps the Pet_UI that the click callback passes on, and
 * SetPetData repositions the star table under StartRoot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public class PetListItem : MonoBehaviour, IDataFill
{
    public UISprite Icon;
    public List<GameObject> StarList;
    public Transform StartRoot;
    public Action<Pet_UI> OnItemClick;
    public Pet_UI Pet;
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = onItemClick;
    }
    public void SetData(object obj)
    {
        // An object of another type throws here. A null object is stored and later passed to
        // OnItemClick as null.
        Pet_UI ui = (Pet_UI)obj;
        Pet = ui;
        SetPetData(ui);
    }

    /// <summary>
    /// 设置宠物信息
    /// </summary>
    /// <param name="pet"></param>
    private void SetPetData(Pet_UI pet)
    {
        UnityHelper.RepositionUITable(StartRoot.gameObject);
    }

    private void onItemClick(GameObject go)
    {
        if (OnItemClick != null)
        {
            OnItemClick(Pet);
        }
    }
}
