/*
 * Extension helpers for Transform and GameObject cover reparenting, layer changes, upward
 * component searches and removing or listing children. Mission5Logic is the stage 5 boss switcher:
 * in Start it collects the objects Boss0 to Boss4 and leaves only Boss0 visible, and
 * ActiveBossByid later shows at most one of them.
 */
using UnityEngine;
using System;

public static class MonoExts
{
		public static Transform MakeParent(this MonoBehaviour child, Transform parent)
		{
				return MakeParent(child.transform, parent);
		}

		public static Transform MakeParent(this GameObject child, Transform parent)
		{
				return MakeParent(child.transform, parent);
		}

		/// <summary>
		/// Attaches child under parent and resets its local position, rotation and scale, so it
		/// sits exactly at the parent's origin at the parent's scale. The child is returned for
		/// chaining.
		/// </summary>
		public static Transform MakeParent(this Transform child, Transform parent)
		{
            child.parent = parent;
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = Vector3.one;
			return child;
        }

        public static void ChangeLayerAll(this GameObject go, string layer)
        {
            // The true argument includes inactive descendants, and GetComponentsInChildren also
            // returns the object's own Transform, so the whole hierarchy is moved to the layer.
            foreach (var item in go.GetComponentsInChildren<Transform>(true))
            {
                item.gameObject.layer = LayerMask.NameToLayer(layer);
            }
        }

        /// <summary>
        /// The search starts at the parent, not at obj itself, and recurses upward. It stops at the
        /// root, which is checked last, and returns null for an object without a parent.
        /// </summary>
        public static T GetComponentInParent<T>(this GameObject obj) where T : Component
        {
            if (obj == null)
            {
                Debug.LogError("Null Object");
                return null;
            }
            var parent = obj.transform.parent;
            if (parent == null)
            {
                return null;
            }
            if (parent == obj.transform.root)
            {
                return parent.GetComponent<T>();
            }
            var com = parent.GetComponent<T>();
            return com == null ? parent.gameObject.GetComponentInParent<T>() : com;
        }

        /// <summary>
        /// Same upward search as the generic version, matching the component by type name.
        /// </summary>
        public static Component GetComponentInParent(this GameObject obj, string type)
        {
            if (obj == null)
            {
                Debug.LogError("Null Object");
                return null;
            }

            var parent = obj.transform.parent;
            if (parent == null)
            {
                return null;
            }
            if (parent == obj.transform.root)
            {
                return parent.GetComponent(type);
            }
            var com = parent.GetComponent(type);
            return com == null ? GetComponentInParent(parent.gameObject, type) : com;
        }

        /// <summary>
        /// Same upward search again, matching by System.Type.
        /// </summary>
        public static Component GetComponentInParent(this GameObject obj, Type type)
        {
            if (obj == null)
            {
                Debug.LogError("Null Object");
                return null;
            }
            
            var parent = obj.transform.parent;
            if (parent == null)
            {
                return null;
            }
            if (parent == obj.transform.root)
            {
                return parent.GetComponent(type);
            }
            var com = parent.GetComponent(type);
            return com == null ? parent.gameObject.GetComponentInParent(type) : com;
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so the loop can keep enumerating children
        /// it has already destroyed. Disabling first hides them immediately.
        /// </summary>
        public static Transform RemoveChildren(this Transform trans, bool disableBeforeDestory = false)
        {
            if (trans == null) { return null; }
            foreach (Transform item in trans)
            {
                if (disableBeforeDestory)
                {
                    item.gameObject.SetActive(false);
                }
                GameObject.Destroy(item.gameObject);
            }
            return trans;
        }

        /// <summary>
        /// Depth-first, pre-order, without trans itself. For A with child B, which has child C, the
        /// result is [B, C].
        /// </summary>
        public static System.Collections.Generic.List<Transform> FindAllChildren(this Transform trans)
        {
            var res = new System.Collections.Generic.List<Transform>();  
            if (trans.childCount > 0)
            {
                foreach (Transform item in trans)
                {
                    res.Add(item);
                    res.AddRange(FindAllChildren(item));
                }
            }
            return res;
        }
}

public class Mission5Logic : MonoBehaviour
{
		public static Mission5Logic instence { get; private set; }
		public GameObject[] BossShouwei = new GameObject[5];//生成五个boss，根据每次攻击不同的boss外观不同
		void Start ()
		{
				instence = this;
				if(Application.loadedLevelName == "Stage_5")
				{
						for(int i = 0; i < 5; i++)
						{
								// Boss0 stays active and Boss1 to Boss4 are hidden. The array is
								// filled only when the loaded level is Stage_5.
								BossShouwei[i] = GameObject.Find("Boss"+i);
								if(i > 0)
								{
									BossShouwei[i].SetActive(false);
								}
						}
				}
		}
		
		/// <summary>
		/// Hides all five bosses, then shows the one at id. An id of 5 or more leaves them all
		/// hidden.
		/// </summary>
		public void ActiveBossByid(int id)
		{
				for(int i = 0; i < 5; i++)
				{
						BossShouwei[i].SetActive(false);
				}
                if (id < 5)
                {
                    BossShouwei[id].SetActive(true);
                }
		}

		void Update ()
		{
		
		}
		
		void FixedUpdate ()
		{

		}
}
