/*
 * Every LateUpdate, copies this object's local position, rotation and scale onto the object found
 * at BindTransformPath, and sets that object's active state to Visible. If Start cannot find the
 * target, LateUpdate searches again each frame and copies nothing until it appears.
 */
using UnityEngine;

/// <summary>
/// 微风岛Transform显示隐藏绑定脚本
/// </summary>
public class NoviceTransformBind : MonoBehaviour
{
	public string BindTransformPath;
	private Transform targetTransform;
	private Transform myTransform;
	public bool Visible = true;

	void Awake()
	{
	}
	void Start()
	{
		GameObject tagObj = GameObject.Find(BindTransformPath);
		if (tagObj != null)
		{
			targetTransform = tagObj.transform;
		}
		myTransform = transform;
	}
	void LateUpdate()
	{
		if (targetTransform == null)
		{
			GameObject tagObj = GameObject.Find(BindTransformPath);
			if (tagObj != null)
			{
				targetTransform = tagObj.transform;
			}
			myTransform = transform;
			return;
		}
		targetTransform.localPosition = myTransform.localPosition;
		targetTransform.localRotation = myTransform.localRotation;
		targetTransform.localScale = myTransform.localScale;
		if (targetTransform.gameObject.activeSelf != Visible)
		{
			targetTransform.gameObject.SetActive(Visible);
		}
	}
}
