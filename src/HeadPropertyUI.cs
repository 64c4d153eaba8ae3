/*
 * Builds and places the floating widgets over one unit's head: an HP bar, a name label, a score
 * row and a head icon. SetData finds the child named Head, creates the widgets the arguments ask
 * for under the given UI parent and keeps them in fields. ShowProperty is then called repeatedly
 * to move them to the head's UI position, stacked upward, or to hide them all when the head is
 * outside the camera's view angle. Hide and OnDisable deactivate the widgets, and OnDestroy
 * destroys them because they live under a different parent than this object.
 */
using UnityEngine;

public class HeadPropertyUI : MonoBehaviour
{

    public Transform Head;

    RoleItemUI roleItem;

    Camera uiCamera;

    UISprite fore;

    Transform headIcon;

    UISprite uispriteHeadIcon;

    UILabel lblName;

    UITable scoreTable;

    UILabel lblScore;

    UISprite spriteScore;

    Vector3 offset;

    public void SetData(Camera ui, Transform parent, int colorType, bool hasHeadIcon, string unitName = "", int score = -1,bool isOtherPlayer=false)
    {

        // Without a Head child nothing is created, and ShowProperty later returns at once; with
        // Head but no parent, ShowProperty runs but has no widgets to place.
        Head = Destiny.Game.ModelHelper.FindChindTransformByName(transform, "Head");

        if (Head == null)
        {

            return;

        }

        if (parent == null)
        {
            return;
        }

        uiCamera = ui;

        GameObject go;

        // A colorType of -1 skips the HP bar. On repeat calls the old bar is destroyed first, so
        // only one exists. Values 0, 1 and 2 pick the foreground sprite; any other value keeps the
        // prefab's sprite.
        if (colorType != -1)
        {
            if (roleItem != null)
                Destroy(roleItem.gameObject);

            go = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/UI/HpSlider");

            go.transform.parent = parent;

            go.transform.localScale = Vector3.one;

            roleItem = go.GetComponent<RoleItemUI>();

            roleItem.SetCaptainIcon(null);

            fore = roleItem.transform.Find("Foreground").GetComponent<UISprite>();

            switch (colorType)
            {

                case 0:
                    fore.spriteName = "ba_lv3";
                 break;
                case 1:
                    fore.spriteName = "ba_hong3";
                    break;

                case 2:
                        fore.spriteName = "ba_lan3";
                        break;

            }

        }


        // The head icon is also recreated on each call that asks for it; its sprite name is set
        // later by ShowProperty.
        if (hasHeadIcon)
        {
            if (headIcon != null)
                Destroy(headIcon.gameObject);

            GameObject iconGo = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/UI/NpcBubbleIcon");

            headIcon = iconGo.transform;

            headIcon.parent = parent;

            headIcon.localScale = Vector3.one;

            uispriteHeadIcon = iconGo.GetComponentInChildren<UISprite>();

        }

        // An existing name label is reused and its text is overwritten, even with an empty name; a
        // new label is made only for a non-empty name.
        if (lblName != null)
        {
            lblName.text = unitName;
        }
        else if (!string.IsNullOrEmpty(unitName))
        {
            GameObject labelGo = Destiny.Game.AssetFactory.GetGameObjectFromCache("Region1/Battle/UI/MobHeadName");

            lblName = Instantiate(labelGo).GetComponent<UILabel>();

            lblName.transform.parent = parent;

            lblName.text = unitName;

            lblName.transform.localScale = Vector3.one;

            if (isOtherPlayer)
            {
                // Other players' names get their own text and effect colours, given as 0-255
                // channel values divided by 255, and a 0.8 scale.
                lblName.color = new Color(133.0f / 255.0f, 252.0f / 255.0f, 209.0f / 255.0f);
                lblName.effectColor = new Color(6.0f / 255.0f, 36.0f / 255.0f, 37.0f / 255.0f);
                lblName.transform.localScale = Vector3.one * 0.8f;
            }

        }

        // A score of zero or more creates the score row and replaces any older one; a negative
        // score creates none.
        if (score >= 0)
        {
            if (scoreTable != null)
                Destroy(scoreTable.gameObject);

            GameObject obj = Destiny.Game.AssetFactory.CreateUIFromCache("Battle/Common/UI/MobScore");

            scoreTable = obj.GetComponent<UITable>();
            lblScore = obj.GetComponentInChildren<UILabel>();
            spriteScore = obj.GetComponentInChildren<UISprite>();
            obj.transform.parent = parent;
            lblScore.text = score.ToString();
            obj.transform.localScale = Vector3.one;
        }

    }

    public void ShowProperty(float hpRate, string iconName = "", int score = -1)
    {

        if (Head == null)
        {

            return;

        }

        // The widgets show only while the angle between the camera's forward direction and the
        // direction to the head is at most the camera's fieldOfView value in degrees.
        Vector3 dir = Head.position - Camera.main.transform.position;

        float beStraight = Vector3.Angle(dir, Camera.main.transform.forward);

        if (beStraight <= Camera.main.fieldOfView)
        {

            Vector3 vec = BattleUIHelper.GetUIPosByWorld(Head.position, uiCamera);

			// offset stacks the widgets upward in local UI units. With all four present, the bar
			// sits at 0 and offset becomes 30. The name sits at 30 and offset becomes 70. The
			// score row sits at 70 and offset becomes 110. The head icon sits at 110 - 70 = 40.
			// With only the icon present, it sits at -70.
			offset=new Vector3(0,0,0);

            if (roleItem != null)
            {

                roleItem.ChangeValue(hpRate);

                if (!roleItem.gameObject.activeSelf)
                {

                    roleItem.gameObject.SetActive(true);

                }

                roleItem.transform.position = vec;

                float depth = Vector3.Distance(Head.position, Camera.main.transform.position);

                // The negated distance from the camera is passed, so a nearer head gives a larger
                // value.
                roleItem.ChangeDepth(-depth);

				offset.y+=30;
            }

            if (lblName != null)
            {

                if (!lblName.gameObject.activeSelf)
                {

                    lblName.gameObject.SetActive(true);

                }

                lblName.transform.position = vec;

				lblName.transform.localPosition+=offset;

				offset.y+=40;

            }

            // A positive score shows that number. A score of 0 hides the score sprite and shows
            // the HP percentage instead, e.g. hpRate 0.5 gives "50.00%". A negative score hides
            // the row.
            if (score > 0 && scoreTable != null)
            {

                if (!scoreTable.gameObject.activeSelf)
                {

                    scoreTable.gameObject.SetActive(true);

                }

                lblScore.text = score.ToString();

                scoreTable.Reposition();
                scoreTable.transform.position = vec;

				scoreTable.transform.localPosition+=offset;

				offset.y+=40;
            }

			else if(score==0 && scoreTable != null){
				if (!scoreTable.gameObject.activeSelf)
					scoreTable.gameObject.SetActive(true);

				if (spriteScore != null){
					if(spriteScore.gameObject.activeSelf)
						spriteScore.gameObject.SetActive(false);
				}

				lblScore.text = (hpRate*100).ToString("f2")+"%";
				
				scoreTable.Reposition();
				scoreTable.transform.position = vec;
				
				scoreTable.transform.localPosition+=offset;
				
				offset.y+=40;
			}

			else if (scoreTable != null)
            {

                if (scoreTable.gameObject.activeSelf)
                {

                    scoreTable.gameObject.SetActive(false);

                }

            }

            if (headIcon != null)
            {


                if (!headIcon.gameObject.activeSelf)
                {

                    headIcon.gameObject.SetActive(true);

                }

                // The sprite name is assigned only when it differs from the current one.
                if (uispriteHeadIcon.spriteName != iconName)
                {

                    uispriteHeadIcon.spriteName = iconName;

                }

                headIcon.position = vec;

				offset.y-=70;
				
				headIcon.localPosition+=offset;

            }

        }

        else
        {

            // When the head is out of view, each widget is deactivated, checking activeSelf first.
            if (roleItem != null)
            {

                if (roleItem.gameObject.activeSelf)
                {

                    roleItem.gameObject.SetActive(false);

                }

            }

            if (lblName != null)
            {

                if (lblName.gameObject.activeSelf)
                {

                    lblName.gameObject.SetActive(false);

                }

            }

            if (headIcon != null)
            {

                if (headIcon.gameObject.activeSelf)
                {

                    headIcon.gameObject.SetActive(false);

                }

            }

            if (scoreTable != null)
            {

                if (scoreTable.gameObject.activeSelf)
                {

                    scoreTable.gameObject.SetActive(false);

                }

            }

        }

    }

    public void Hide()
    {

        // Hide reuses OnDisable, so the widgets can be hidden while this component stays enabled.
        OnDisable();

    }

    void OnDisable()
    {

        if (roleItem != null)
        {

            roleItem.gameObject.SetActive(false);

        }

        if (headIcon != null)
        {

            headIcon.gameObject.SetActive(false);

        }

        if(lblName != null)
        {

            lblName.gameObject.SetActive(false);

        }

        if (scoreTable != null)
        {

            scoreTable.gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// The widgets are parented elsewhere, so they must be destroyed here or they would outlive the
    /// unit; each field is nulled afterwards.
    /// </summary>
    void OnDestroy()
    {

        if (roleItem != null)
        {

            Destroy(roleItem.gameObject);

            roleItem = null;

        }

        if (headIcon != null)
        {

            Destroy(headIcon.gameObject);

            headIcon = null;

        }

        if (lblName != null)
        {

            Destroy(lblName.gameObject);

            lblName = null;

        }


        if (scoreTable != null)
        {

            Destroy(scoreTable.gameObject);

            scoreTable = null;

        }
    }
}
