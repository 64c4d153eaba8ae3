/*
 * Empty component; its Start does nothing and it holds no state.
 */
using UnityEngine;

// 新的 活动内容。
public class AcademyActivityContent : MonoBehaviour
{

    void Start()
    {

    }
}
