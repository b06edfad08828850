/*
 * Builds and recycles a looping track of floor areas along z. CreateFloors builds one source area,
 * clones it up to areaMax in total, and lays the areas end to end, spaced by StagePosition.moved.
 * Each area is a stack of parts, and each part is a ring of tiles. StagePosition.start and end
 * bracket the frontmost laid area, and area counts the areas laid so far. MovePosition moves the
 * rearmost area to the front once the player's z reaches start. ResetPosition lays the areas out
 * again from z = 0 and rewinds the counters.
 */
using BreakBlockBall.Components.Stages;
using CasualGames.Systems;
using UnityEngine;

namespace BreakBlockBall.Systems.Stages
{
    /// <summary>
    /// フロアシステム.
    /// </summary>
    public static class FloorSystem
    {
        /// <summary>
        /// エリアを作成.
        /// </summary>
        public static void CreateFloors(this IFloor entity)
        {
            var config = entity.StageConfig;

            // ソースとなるエリアを作る.
            var area = entity.CreateArea();
            // The loop starts at 1 because CreateArea already added the source area to Areas,
            // which gives areaMax areas in total.
            for (var i = 1; i < config.areaMax; i++)
            {
                var clone = entity.Clone(area, entity.Transform);
                entity.Areas.Add(clone);
            }

            // エリアを前後に配置する.
            foreach (var item in entity.Areas)
            {
                // With moved 100 and the counters at 0, three areas are offset to z 0, 100 and
                // 200, leaving start 200, end 300 and area 3. The offset is added to each area's
                // existing position.
                entity.StagePosition.start = entity.StagePosition.end;
                entity.StagePosition.end += entity.StagePosition.moved;
                entity.StagePosition.area++;
                item.transform.position += new Vector3(0, 0, entity.StagePosition.start);
            }
        }

        /// <summary>
        /// 位置の移動.
        /// </summary>
        public static void MovePosition(this IFloor entity, Vector3 currentPosition)
        {
            // Nothing moves until the player enters the frontmost area.
            if (currentPosition.z < entity.StagePosition.start)
            {
                return;
            }

            // Sorting by z makes index 0 the rearmost area. Continuing the example, the area at 0
            // moves to 0 + 100 × 3 = 300, and start and end become 300 and 400.
            entity.Areas.Sort((x, y) => x.transform.position.z.CompareTo(y.transform.position.z));

            var area = entity.Areas[0];
            var pos = area.transform.position;
            pos.z += entity.StagePosition.moved * entity.Areas.Count;
            area.transform.position = pos;

            entity.StagePosition.start = entity.StagePosition.end;
            entity.StagePosition.end += entity.StagePosition.moved;
            entity.StagePosition.area++;
        }

        /// <summary>
        /// 位置のリセット.
        /// </summary>
        public static void ResetPosition(this IFloor entity)
        {
            entity.StagePosition.start = 0f;
            entity.StagePosition.end = 0f;
            entity.StagePosition.area = 0;

            foreach (var item in entity.Areas)
            {
                var pos = item.transform.position;
                // The counter is read before it is incremented, so area i lands at moved × i; x
                // and y are kept.
                pos.z = entity.StagePosition.moved * entity.StagePosition.area;
                item.transform.position = pos;

                entity.StagePosition.start = entity.StagePosition.end;
                entity.StagePosition.end += entity.StagePosition.moved;
                entity.StagePosition.area++;
            }
        }

        /// <summary>
        /// エリアを作成.
        /// </summary>
        private static GameObject CreateArea(this IFloor entity)
        {
            var config = entity.StageConfig;
            var prefabs = entity.Prefabs;
            var transform = entity.Transform;

            // 親オブジェクトを作る.
            var area = entity.CreateGameObject(prefabs["EmptyObject"], transform, "Area");

            // エリアパーツを作る.
            entity.CreateAreaParts(area.transform);

            // 左右への補正.
            var rotation = area.transform.localRotation;
            var eulerAngles = rotation.eulerAngles;
            // Tilts the area around its local x axis by adjustRotation degrees.
            eulerAngles.x += config.adjustRotation;
            area.transform.localRotation = Quaternion.Euler(eulerAngles);

            // 上下への補正.
            var position = transform.position;
            // The area takes the floor's world x and z, with y replaced by adjustPositionY.
            position.y = config.adjustPositionY;
            area.transform.position = position;

            entity.Areas.Add(area);

            return area;
        }

        /// <summary>
        /// エリアパーツを作成.
        /// </summary>
        private static void CreateAreaParts(this IFloor entity, Transform parent)
        {
            var config = entity.StageConfig;
            var prefabs = entity.Prefabs;

            // Parts are stacked along local y, itemSize apart.
            for (var i = 0; i < config.areaPartMax; ++i)
            {
                // Y軸に少しずつ上げていく.
                var pos = new Vector3(0f, config.itemSize * i, 0f);
                var areaPart = entity.CreateGameObject(prefabs["EmptyObject"], pos, parent, "AreaPart");

                // 変化を付けるために、フロア、壁フロア地面でオプションを制御する.
                if (i % config.occurrences == 0)
                {
                    entity.CreateTiles(areaPart.transform, prefabs["HurdleFloorTile"]);
                }
                else
                {
                    entity.CreateTiles(areaPart.transform, prefabs["FloorTile"]);
                }
            }
        }

        /// <summary>
        /// タイルを作成.
        /// </summary>
        private static void CreateTiles(this IFloor entity, Transform parent, GameObject tilePrefab)
        {
            var config = entity.StageConfig;

            for (var i = 0; i < config.areaPartItemMax; i++)
            {
                // 距離.
                var dis = parent.transform.forward * config.distance;
                // 回転.
                var rota = Quaternion.Euler(0, 360f / config.areaPartItemMax * i, 0);
                // 位置.
                var pos = parent.transform.position + rota * dis;

                var tile = entity.CreateGameObject(tilePrefab, pos, parent);
                tile.transform.LookAt(parent.transform);
            }
        }
    }
}
