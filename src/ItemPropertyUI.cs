/*
 * Gives a scene object a floating HP bar. Start clones the cached HpSlider prefab under
 * UIContainer's hpSliderPanel, gives it the lan sprites and keeps it hidden. Update then shows the
 * bar at the object's UI position while the object is within the camera's view angle. SetValue and
 * SetMaxValue feed the fill ratio. The bar is hidden during the Story game state and destroyed
 * with this component.
 */
using UnityEngine;

public class ItemPropertyUI : MonoBehaviour
{

    RoleItemUI roleItem;

    Camera uiCamera;

    GameObject itemRoot;

    UISprite hpBottom;

    UISprite fore;

    UISprite backGround;

    float value;

    float maxValue;

    Transform myTransform;

    Vector3 scale = Vector3.one;

    Transform cameraTransform;
    Transform roleItemTransform;
    // Use this for initialization
    void Start()
    {

        myTransform = transform;

        uiCamera = UIContainer.Instance.uiCamera;

        itemRoot = UIContainer.Instance.hpSliderPanel;

        cameraTransform = Camera.main.transform;

        Object go = Destiny.Game.AssetFactory.GetGameObjectFromCache("Region1/Battle/UI/HpSlider");

        // If the prefab is not cached or the panel is missing, roleItem stays null and Update
        // returns early every frame.
        if (go != null && itemRoot != null)
        {

            GameObject obj = (GameObject)Instantiate(go);

            obj.transform.localScale = scale;

            obj.transform.position = myTransform.InverseTransformPoint(myTransform.position);

            obj.transform.parent = itemRoot.transform;

            roleItem = obj.GetComponent<RoleItemUI>();

            NGUITools.SetActive(roleItem.gameObject, false);

            roleItemTransform = roleItem.transform;

            fore = roleItemTransform.Find("Foreground").GetComponent<UISprite>();

            hpBottom = roleItemTransform.Find("ForegroundBottom").GetComponent<UISprite>();

            backGround = roleItem.GetComponent<UISprite>();

            fore.spriteName = "ba_lan3";

            hpBottom.spriteName = "ba_lan2";

            backGround.spriteName = "ba_lan1";

        }
    }

    void Update()
    {

        Vector3 dir = myTransform.position - cameraTransform.position;

        float beStraight = Vector3.Angle(dir, cameraTransform.forward);

        float depth = 0f;

        Vector3 vec = Vector3.zero;

        if (roleItem == null)
        {

            return;

        }

        if(Destiny.Game.GameControl.Instance.state == Destiny.Game.GameState.Story)
        {
            roleItem.gameObject.SetActive(false);
            return;
        }

        if (beStraight <= Camera.main.fieldOfView)
		{

            // SetMaxValue must be called with a non-zero value before the bar comes into view, or
            // the ratio becomes Infinity or NaN; e.g. value 30 and maxValue 120 give 0.25.
            roleItem.ChangeValue(value / maxValue);

            NGUITools.SetActive(roleItem.gameObject, true);

            if (depth == 0f)
            {

                depth = Vector3.Distance(myTransform.position, cameraTransform.position);
            }

            roleItemTransform.localScale = scale;

			if(vec.Equals(Vector3.zero))

				vec=BattleUIHelper.GetUIPosByWorld(myTransform.position);

			roleItemTransform.position=vec;

            // The negated camera distance is passed, so a nearer object gives a larger value.
            roleItem.ChangeDepth(-depth);


        }
        else
        {

            roleItem.gameObject.SetActive(false);

        }

    }

    public void SetValue(float v)
    {

        value = v;

    }

    public void SetMaxValue(float maxv)
    {

        maxValue = maxv;

    }

    void OnDestroy()
    {

        if (roleItem != null)
        {

            Destroy(roleItem.gameObject);

        }

    }

}
