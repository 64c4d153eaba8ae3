using Destiny.Framework;

using UnityEngine;

public class ChatMessageSprite : MonoBehaviour,IDataFill
{

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// SetData ignores its argument.
    /// </summary>
    public void SetData(object obj)
    {

    }
}
