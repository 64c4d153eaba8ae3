/*
 * Static factory that places wall prefabs along the Z axis of a battle map, records them in
 * UnitContainer, and can lay out named, tagged marker points on a grid between walls. CreateMap
 * builds two boundary walls plus one rule wall. CreateWallByIndex and RemoveWallByIndex add and
 * drop single walls keyed by screen index. Dispose restores the layout constants and clears the
 * index map. All state is static, so the wall prefab, the index map and the spacing values are
 * shared across calls until Dispose runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 地图工厂
    /// </summary>
    class MapFactory
    {
        #region 初始化墙壁生成位置
        /// <summary>
        /// Walls sit at wallStartPosZ + index * WallRowSpace; index 2 gives -13 + 72 = 59.
        /// </summary>
        public static float wallStartPosZ = -13f;
        private static int wallCount = 6;                //墙壁数量                          注意:如果修改此值，那么下面的以下值也要修改
        public static float WallRowSpace = 36f; //每慢墙壁的Z轴坐标间距              注意:如果修改此值，那么下面的以下值也要修改
        private static float wallColumnSpace = 14f;       //每面墙壁的X轴坐标间距              注意:如果修改此值，那么下面的以下值也要修改
        private static float wallLeftX = -7f;            //墙壁最左边的X坐标                 注意:如果修改此值，那么下面的以下值也要修改
        private static float wallRightX = 7f;            //墙壁最右边的X坐标                 注意:如果修改此值，那么下面的以下值也要修改
        #endregion
        #region 初始化生成点的数量设定
        private static int row = 6;                     //虚拟行数                         注意:如果修改此值，那么下面的以下值也要修改
        private static int column = 5;                  //虚拟列数                         注意:如果修改此值，那么下面的以下值也要修改
        #endregion
        #region 创建地图
        /// <summary>
        /// Loaded on the first CreateWall call and kept until Dispose.
        /// </summary>
        private static UnityEngine.Object wallPrefab = null;//创建地图：墙壁
        /// <summary>
        /// Index-to-wall map for CreateWallByIndex and RemoveWallByIndex; only CreateMap creates
        /// it, so those two methods depend on CreateMap having run first.
        /// </summary>
        private static Dictionary<int, GameObject> dictWall;
        private static float rowSpace;
        private static float columnSpace;
        private static float currentTopZ;
        private static float currentBottomZ;

        /// <summary>
        /// mapScreenCount stretches the gap between the two boundary walls; with a count of 3 they
        /// land at Z -13 and -13 + 108 = 95. The returned list holds only these two walls, not the
        /// rule wall.
        /// </summary>
        public static List<UnityEngine.GameObject> CreateMap(MapDataEnum mapDataType, float mapScreenCount, Transform wallParent, Transform posParent, float mapScreenStart)
        {
            if (dictWall == null)
            {
                dictWall = new Dictionary<int, GameObject>();
            }
            List<UnityEngine.GameObject> listWall = new List<UnityEngine.GameObject>();
            for (int i = 0; i < 2; i++)
            {
                listWall.Add(CreateWall(wallStartPosZ + i * WallRowSpace * mapScreenCount, wallParent));
            }

            // This extra wall goes to a fixed Z and gets the Default layer and the BattleRule tag.
            // It is exposed through UnitContainer.WallBattleRule rather than through the returned
            // list.
            GameObject wallGo = CreateWall(116f, wallParent);
            wallGo.layer = Layer.Default;
            wallGo.tag = "BattleRule";

            UnitContainer.Instance.WallBattleRule = wallGo.transform;

            return listWall;
        }

        public static void CreateWallByIndex(int index)
        {
            // It is placed without a parent, so the computed Z is a world position. Dictionary.Add
            // throws if the index already has a wall.
            Transform wallTrans = CreateWall(wallStartPosZ + index * WallRowSpace, null).transform;
            UnitContainer.Instance.AddWall(wallTrans);
            dictWall.Add(index, wallTrans.gameObject);
        }

        public static void RemoveWallByIndex(int index)
        {
            // Unknown indices are ignored, so calling this twice for the same index is harmless.
            if (dictWall.ContainsKey(index))
            {
                Transform wallTrans = dictWall[index].transform;
                dictWall.Remove(index);
                UnitContainer.Instance.RemoveWall(wallTrans);
            }
        }

        /// <summary>
        /// 创建地图上的墙壁
        /// </summary>
        /// <param name="wallParent">墙的父对象</param>
        /// <param name="posParent">位置的父对象</param>
        private static List<GameObject> CreateScreenMap(Transform wallParent, Transform posParent)
        {
            List<GameObject> listWall = new List<GameObject>();
            // Creates wallCount walls one WallRowSpace apart; six walls run from Z -13 to -13 + 5
            // * 36 = 167.
            for (int i = 0; i < wallCount; i++)
            {
                listWall.Add(CreateWall(wallStartPosZ + i * WallRowSpace, wallParent));
            }
            return listWall;
        }

        /// <summary>
        /// 创建地图上的怪物位置
        /// </summary>
        /// <param name="posParent"></param>
        private static List<GameObject> CreateNormalPosition(Transform posParent)
        {
            List<GameObject> listMap = new List<GameObject>();
            string[] strPosArray = new string[column];

            strPosArray[0] = "L";
            strPosArray[1] = "LC";
            strPosArray[2] = "T";
            strPosArray[3] = "RC";
            strPosArray[4] = "R";

            Vector3[] rotationArray = new Vector3[column];
            rotationArray[0] = new Vector3(0f, 90f, 0f);
            rotationArray[1] = new Vector3(0f, 180f, 0f);
            rotationArray[2] = new Vector3(0f, 0f, 0f);
            rotationArray[3] = new Vector3(0f, 180f, 0f);
            rotationArray[4] = new Vector3(0f, -90f, 0f);

            Vector3[] rotationArray1 = new Vector3[column];
            rotationArray1[0] = new Vector3(0f, 90f, 0f);
            rotationArray1[1] = new Vector3(0f, 0f, 0f);
            rotationArray1[2] = new Vector3(0f, 0f, 0f);
            rotationArray1[3] = new Vector3(0f, 0f, 0f);
            rotationArray1[4] = new Vector3(0f, -90f, 0f);

            // Dividing by row + 1 and column + 1 gives evenly spaced interior points: 36 / 7 ≈
            // 5.14 along Z and 14 / 6 ≈ 2.33 along X.
            rowSpace = WallRowSpace / (row + 1);
            columnSpace = wallColumnSpace / (column + 1);

            // One container per gap between adjacent walls, so wallCount walls yield wallCount - 1
            // screens.
            for (int i = 0; i < wallCount - 1; i++)
            {
                GameObject screenGo = new GameObject("screen" + i);
                listMap.Add(screenGo);
                Transform screenTrans = screenGo.transform;
                screenTrans.parent = posParent;

                currentBottomZ = wallStartPosZ + i * WallRowSpace;
                currentTopZ = currentBottomZ + WallRowSpace;

                Vector3 euler;
                euler = new Vector3();

                var pos = new Vector3();
                // TO and BO markers sit two row steps beyond the top and bottom walls of the
                // screen, outside the strip between them.
                pos.z = currentTopZ + rowSpace * 2f;
                CreatePosition(pos, "TO_" + i, screenTrans, euler, "TransformTag");
                pos.z = currentBottomZ - rowSpace * 2f;
                CreatePosition(pos, "BO_" + i, screenTrans, euler, "TransformTag");



                string strInitPos = string.Empty;//弓箭手生成方向特殊处理

                // Rows are counted down from the top wall; for screen 0 the top is at 23, so row 0
                // is at Z 23 - 5.14 ≈ 17.86.
                for (int j = 0; j < row; j++)
                {
                    pos.z = currentTopZ - rowSpace * (j + 1);
                    // LO and RO markers sit one column step outside the left and right walls, at X
                    // ≈ -9.33 and 9.33, facing inward with yaw 90 and -90.
                    pos.x = wallLeftX - columnSpace;
                    euler.y = 90f;
                    CreatePosition(pos, "LO" + j + "_" + i, screenTrans, euler, "TransformTag");

                    for (int k = 0; k < column; k++)
                    {
                        pos.x = wallLeftX + columnSpace * (k + 1);
                        // With six rows, rows 0 to 2 use rotationArray and rows 3 to 5 use
                        // rotationArray1, which turns the LC and RC columns from yaw 180 to 0.
                        if (j < row / 2)
                        {
                            CreatePosition(pos, strPosArray[k] + j.ToString() + "_" + i, screenTrans, rotationArray[k], "TransformTag");
                        }
                        else
                        {
                            CreatePosition(pos, strPosArray[k] + j.ToString() + "_" + i, screenTrans, rotationArray1[k], "TransformTag");
                        }

                        // k == 2 is the centre column, which gets an extra B marker at the same
                        // point facing yaw 180. euler is shared with the LO and RO markers, which
                        // reset it before use.
                        if (k == 2)
                        {
                            strInitPos = "B";
                            euler.y = 180f;
                            CreatePosition(pos, strInitPos + j.ToString() + "_" + i, screenTrans, euler, "TransformTag");
                        }
                    }

                    pos.x = wallRightX + columnSpace;
                    euler.y = -90f;
                    CreatePosition(pos, "RO" + j + "_" + i, screenTrans, euler, "TransformTag");
                }
            }
            return listMap;
        }

        /// <summary>
        /// 创建墙壁位置
        /// </summary>
        /// <param name="posZ"></param>
        /// <returns></returns>
        private static GameObject CreateWall(float posZ, Transform parentTrans)
        {
            if (wallPrefab == null)
            {
                wallPrefab = AssetBundleLoader.getInstance().GetLoadGameObject("Region1/Battle/Map/unit/wall", null);
            }
            // Only the prefab's Z is replaced and its X and Y are kept. The vector is applied as a
            // local position, so it is relative to parentTrans when one is given.
            Vector3 wallPos = ((wallPrefab as GameObject)).transform.position;
            wallPos.z = posZ;
            GameObject go = Object.Instantiate(wallPrefab) as GameObject;
            if (parentTrans != null)
            {
                go.transform.parent = parentTrans;
            }
            go.transform.localPosition = wallPos;
            return go;
        }

        /// <summary>
        /// 创建地图上指定的位置坐标点
        /// </summary>
        public static Transform CreatePosition(Vector3 pos, string posName, Transform parentTrans, Vector3 eulerAngles, string tagName)
        {
            GameObject go = new GameObject(posName);
            Transform posTrans = go.transform;
            // An empty tagName skips tagging. Any other tag must exist in the project's tag list,
            // because Unity rejects undefined tags.
            if (tagName != string.Empty)
            {
                go.tag = tagName;
            }
            if (parentTrans != null)
            {
                posTrans.parent = parentTrans;
            }
            // Position is local to the parent, but rotation is set as world Euler angles.
            posTrans.localPosition = pos;
            posTrans.eulerAngles = eulerAngles;
            return posTrans;
        }

        /// <summary>
        /// 销毁引用
        /// </summary>
        public static void Dispose()
        {
            // Restores the eight layout constants to their declared initial values. dictWall is
            // emptied but kept, so CreateWallByIndex still works without another CreateMap.
            wallPrefab = null;

            wallStartPosZ = -13f;
            wallCount = 6; 
            WallRowSpace = 36f;
            wallColumnSpace = 14f; 
            wallLeftX = -7f; 
            wallRightX = 7f;

            row = 6; 
            column = 5;
            if (dictWall != null)
            {
                dictWall.Clear();
            }
        }
        #endregion
    }
}
