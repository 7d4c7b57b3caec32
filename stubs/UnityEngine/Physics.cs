// Stand-in for the engine's physics: boxes, sphere checks and a box-shaped character controller.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    // An axis-aligned box: its transform's position is the centre, its localScale the size.
    public class BoxCollider : Component
    {
        public BoxCollider()
        {
            Physics.colliders.Add(this);
        }

        internal float[] Face(float side)
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new[] { p.x + side * s.x, p.y + side * s.y, p.z + side * s.z };
        }
    }

    public static class Physics
    {
        public static List<BoxCollider> colliders = new List<BoxCollider>();

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            float[] p = { position.x, position.y, position.z };
            foreach (BoxCollider box in colliders)
            {
                float[] min = box.Face(-0.5f), max = box.Face(0.5f);
                float gap = 0;
                for (int i = 0; i < 3; i++)
                {
                    float d = Math.Max(0, Math.Max(min[i] - p[i], p[i] - max[i]));
                    gap += d * d;
                }
                if ((layerMask & 1 << box.gameObject.layer) != 0 && gap <= radius * radius)
                {
                    return true;
                }
            }
            return false;
        }

        // The stand-in's controller reads its transform on each move, so there is nothing to sync.
        public static void SyncTransforms()
        {
        }
    }

    // The player's box: 1 wide and deep, 2 high times localScale.y, centred on the transform.
    public class CharacterController : Component
    {
        public float stepOffset;
        public Vector3 velocity { get; private set; }

        // Moves axis by axis; a box met on the side moved toward stops the player at its face.
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            float[] p = { start.x, start.y, start.z }, m = { motion.x, motion.y, motion.z };
            float[] half = { 0.5f, transform.localScale.y, 0.5f };
            for (int a = 0; a < 3; a++)
            {
                float from = p[a];
                p[a] += m[a];
                foreach (BoxCollider box in Physics.colliders)
                {
                    float[] min = box.Face(-0.5f), max = box.Face(0.5f);
                    bool inside = true;
                    for (int i = 0; i < 3; i++)
                    {
                        inside &= p[i] - half[i] < max[i] && p[i] + half[i] > min[i];
                    }
                    if (inside && m[a] < 0 && max[a] <= from)
                    {
                        p[a] = max[a] + half[a];
                    }
                    else if (inside && m[a] > 0 && min[a] >= from)
                    {
                        p[a] = min[a] - half[a];
                    }
                }
            }
            transform.position = new Vector3(p[0], p[1], p[2]);
            velocity = (transform.position - start) * (1 / Time.deltaTime);
        }
    }
}
