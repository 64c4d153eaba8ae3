/*
 * Instantiates a pet model from an asset path and, if it has no capsule collider, adds one sized
 * from its mesh bounds. It then moves the whole hierarchy to the Pet layer and registers a
 * PetAttackController with BattleFacade, the core executor and UnitContainer.Pet.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class PetFactory
    {
        public static BaseController CreatePet(int petid, string path)
        {
            GameObject go = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject(path,0,0,0);
            go.name = "Pet";
            if (go.GetComponent<CapsuleCollider>() == null)
            {
                CapsuleCollider cl = go.AddComponent<CapsuleCollider>();
                SkinnedMeshRenderer smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
                if(smr != null)
                {
                    // Radius is 15% of width plus depth, and the centre is raised to half the
                    // height; bounds of 1 x 2 x 1 give radius 0.3, height 2 and centre y 1.
                    cl.radius = (smr.bounds.size.x + smr.bounds.size.z) * 0.15f;
                    cl.height = smr.bounds.size.y;
                    Vector3 cv = cl.center;
                    cv.y = cl.height * 0.5f;
                    cl.center = cv;
                }
                else
                {
                    // Without a skinned mesh, the first MeshFilter is used; with neither, the
                    // collider keeps Unity's default size.
                    MeshFilter mf = go.GetComponentInChildren<MeshFilter>();
                    if(mf != null)
                    {
                        cl.radius = (mf.mesh.bounds.size.x + mf.mesh.bounds.size.z) * 0.15f;
                        cl.height = mf.mesh.bounds.size.y;
                        Vector3 cv = cl.center;
                        cv.y = cl.height * 0.5f;
                        cl.center = cv;
                    }
                }
            }
            Transform[] ts = go.GetComponentsInChildren<Transform>();
            foreach(Transform t in ts)
            {
                t.gameObject.layer = Layer.Pet;
            }
            BaseController mob = go.AddComponent<PetAttackController>();
            mob.Category = FacadeCategoryEnum.Pet;
            BattleFacade.GetInstance().AddObserverToCategory(mob, mob.Category);
            GameControl.Instance.CoreExecutor.AddExecutable(mob);
            UnitContainer.Instance.Pet = mob.transform;
            return mob;
        }
    }
}
