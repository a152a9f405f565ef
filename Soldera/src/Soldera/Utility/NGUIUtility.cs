/*
 * A lazily built singleton that owns an NGUI UIRoot, a UI camera and an inactive "Temporary"
 * holder, all kept across scene loads, plus helpers that work in NGUI's virtual-pixel space.
 * GetInstance must run first, because the static root, camera and holder are set only there. The
 * screen size is computed from the root's activeHeight and cached, and the screen boundary and
 * point conversions are derived from that cached size until RefreshScreenSize clears it. The
 * remaining helpers measure widgets and panels, search and reparent transforms, renumber widget
 * depths and look up loaded assets by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLDERA.Primitive;

namespace SOLDERA.Utility
{
	public  class NGUIUtility : MonoBehaviour
	{	
		/// <summary>
		/// Static root, camera and holder are assigned only while GetInstance builds the hierarchy,
		/// and ReleaseInstance does not clear them.
		/// </summary>
		private static UIRoot root = null;
		private static Camera rootCamera = null;
		private static Transform rootTemporary = null;
		private static NGUIUtility instance = null;
		/// <summary>
		/// Screen size and boundary are cached on first use; RefreshScreenSize drops them so a
		/// later resolution or orientation change is measured again.
		/// </summary>
		private Nullable<Size> screenSize = null;
		private Nullable<Boundary> screenBoundary = null;
		/// <summary>
		/// Set by OnApplicationQuit, after which GetInstance returns null instead of building a new
		/// hierarchy.
		/// </summary>
		private static bool isApplicationQuit;

		public void Awake()
		{
		}
			
		/// <summary>
		/// GameObject instance
		/// Assume to be singleton
		/// </summary>
		public static NGUIUtility GetInstance()
		{
			// After quit, no new GameObjects are created; callers must handle a null result.
			if (isApplicationQuit) {
				return null;
			}

			// Create instance if not exist
			if (NGUIUtility.instance == null) {
				// Utility
				GameObject instanceGameObject = new GameObject("[NGUI Utility]");
				instance = instanceGameObject.AddComponent<NGUIUtility>();
				instanceGameObject.layer = 5;
				
				// Root
				root = instanceGameObject.AddComponent<UIRoot>();
				root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
				root.fitHeight = true;

				// Root's Camera
				GameObject rootCameraGameObject = new GameObject("Camera");
				rootCameraGameObject.layer = 5;
				rootCameraGameObject.transform.parent = root.transform;
				rootCamera = rootCameraGameObject.AddComponent<Camera>();
				// The culling mask is cleared first, so the camera renders only what
				// LayerCullingShow then adds.
				rootCamera.cullingMask = 0;
				rootCamera.LayerCullingShow("UI");
				// An orthographic camera with a near plane of -10 and a far plane of 10 accepts UI
				// on either side of z = 0, and clearing only depth draws it over the cameras that
				// render before it.
				rootCamera.orthographic = true;
				rootCamera.orthographicSize = 1f;
				rootCamera.farClipPlane = 10f;
				rootCamera.nearClipPlane = -10f;
				rootCamera.depth = 4f;
				rootCamera.clearFlags = CameraClearFlags.Depth;
				UICamera uiCamera = rootCameraGameObject.AddComponent<UICamera>();
				uiCamera.eventsGoToColliders = true;

				// Temporary transform
				GameObject rootTemporaryGameObject = new GameObject("Temporary");
				rootTemporaryGameObject.transform.parent = root.transform;
				rootTemporary = rootTemporaryGameObject.transform;
				// Objects parented under this inactive holder are inactive in the hierarchy,
				// whatever their own active flag.
				rootTemporaryGameObject.SetActive(false);
				
				// Do not destroy when change scenes
				DontDestroyOnLoad(root);
				DontDestroyOnLoad(rootCamera);
				DontDestroyOnLoad(instanceGameObject);
				DontDestroyOnLoad(rootCameraGameObject);
				DontDestroyOnLoad(rootTemporary);
				DontDestroyOnLoad(rootTemporaryGameObject);
			}
			
			return instance;
		}
		
		/// <summary>
		/// Destroys every child of the root except the camera and the Temporary holder. It does
		/// nothing before the first GetInstance, while root is still null.
		/// </summary>
		public static void Clean()
		{
			if (root == null) {
				return;
			}
			
			// Targets are collected first because detaching children inside the index loop would
			// shift childCount and the indices, so siblings would be skipped.
			IList<Transform> removingTransforms = new List<Transform>();
			for (int i = 0; i < root.transform.childCount; i ++) {
				Transform transform = root.transform.GetChild(i);
				if (transform != rootCamera.transform &&
					transform != rootTemporary) {
					removingTransforms.Add(transform);
				}
			}
			
			while (removingTransforms.Count > 0) {
				Transform transform = removingTransforms[0];
				removingTransforms.Remove(transform);
				// Detaching before Destroy takes the object out of the root's children at once,
				// rather than at the end-of-frame destruction.
				transform.parent = null;
				GameObject.Destroy(transform.gameObject);
			}
		}
		
		/// <summary>
		/// Clears only the instance; the next GetInstance builds a fresh hierarchy and overwrites
		/// the static root, camera and holder.
		/// </summary>
		public static void ReleaseInstance()
		{
			instance = null;
		}
		
		public UIRoot GetRoot()
		{
			return root;
		}

		public Camera GetCamera()
		{			
			return rootCamera;
		}

		public Transform GetTemporary()
		{
			return rootTemporary;
		}

		/// <summary>
		/// Converts the screen into NGUI units by scaling both axes to the root's activeHeight,
		/// e.g. activeHeight 720 on a 1920x1080 screen gives a ratio of 0.667 and a size of
		/// 1280x720.
		/// </summary>
		public Size GetScreenSize()
		{
			if (screenSize == null) {
				Size size = Size.Zero();

				float ratio = (float) GetRoot().activeHeight / Screen.height;
				size.width = Screen.width * ratio;
				size.height = Screen.height * ratio;
				
				screenSize = size;
			}
			
			return screenSize.Value;
		}

		public void RefreshScreenSize()
		{
			// Both caches are cleared together because the boundary is derived from the size.
			screenSize = null;
			screenBoundary = null;
		}

		/// <summary>
		/// Centres the cached size on the origin, e.g. 1280x720 gives left -640, right 640, top
		/// 360, bottom -360.
		/// </summary>
		public Boundary GetScreenBoundary()
		{
			if (screenBoundary == null) {
				Size size = GetScreenSize();
				Boundary boundary = Boundary.Zero();

				boundary.left = -size.width / 2;
				boundary.right = size.width / 2;
				boundary.top = size.height / 2;
				boundary.bottom = -size.height / 2;

				screenBoundary = boundary;
			}

			return screenBoundary.Value;
		}

		public float GetScreenRatio()
		{
			// Both dimensions share one scale factor, so this equals Screen.width / Screen.height,
			// e.g. 1280/720 = 1.78.
			return GetScreenSize().width / GetScreenSize().height;
		}

		/// <summary>
		/// Maps a screen point to the UI camera's viewport (0..1) and then to the centred NGUI
		/// size, e.g. viewport (0.5, 0.5) gives (0, 0) and (0, 0) gives (-640, -360) for a 1280x720
		/// size; z is left as the viewport z.
		/// </summary>
		public Vector3 GetScreenToNGUIPoint(Vector3 position)
		{
			Size size = GetScreenSize();
			Vector3 point = GetCamera().ScreenToViewportPoint(position);
			point.x = point.x * size.width - size.width / 2;
			point.y = point.y * size.height - size.height / 2;
			return point;
		}

		public Vector3 GetWorldToNGUIPoint(Vector3 position)
		{
			return GetWorldToNGUIPoint(position, GetCamera());
		}

		public Vector3 GetWorldToNGUIPoint(Vector3 position, Camera camera)
		{
			// A null camera yields Vector3.zero rather than throwing.
			if (camera == null) {
				return Vector3.zero;
			}

			return GetScreenToNGUIPoint(camera.WorldToScreenPoint(position));
		}

		/// <summary>
		/// Undoes the transform's local position and then its local scale, axis by axis; a zero
		/// scale on any axis produces an infinite or NaN component.
		/// </summary>
		public Vector3 GetNGUIToLocalPoint(Transform transform, Vector3 position)
		{
			Vector3 point = position - transform.localPosition;
			point.x /= transform.localScale.x;
			point.y /= transform.localScale.y;
			point.z /= transform.localScale.z;
			return point;
		}

		/// <summary>
		/// Returns the widget's width and height times its local scale, or a zero size when the
		/// transform is null or has no UIWidget.
		/// </summary>
		public Size GetWidgetSize(Transform transform)
		{		
			Size size = Size.Zero();
			if (transform == null) {
				return size;
			}

			UIWidget widget = transform.GetComponent<UIWidget>();
			if (widget != null) {
				size.width = widget.width * widget.transform.localScale.x;
				size.height = widget.height * widget.transform.localScale.y;
			}
			return size;
		}

		public Boundary GetWidgetBoundary(Transform transform)
		{
			return GetWidgetBoundary(transform, null);
		}

		/// <summary>
		/// GetSides returns the left, top, right and bottom side points in that order, so one
		/// coordinate is taken from each and multiplied by the widget's local scale. Without
		/// relativeTo, the sides are measured in the widget's parent space.
		/// </summary>
		public Boundary GetWidgetBoundary(Transform transform, Transform relativeTo)
		{
			Boundary boundary = Boundary.Zero();

			UIWidget widget = transform.GetComponent<UIWidget>();
			if (widget != null) {
				Vector3[] fourCorners = null;
				if (relativeTo != null) {
					fourCorners = widget.GetSides(relativeTo);
				} else {
					fourCorners = widget.GetSides(widget.transform.parent);
				}
				boundary.left = fourCorners[0].x * widget.transform.localScale.x;
				boundary.top = fourCorners[1].y * widget.transform.localScale.y;
				boundary.right = fourCorners[2].x * widget.transform.localScale.x;
				boundary.bottom = fourCorners[3].y * widget.transform.localScale.y;
			}
			return boundary;
		}

		/// <summary>
		/// Unlike GetWidgetSize, a null transform is not handled here.
		/// </summary>
		public Size GetPanelSize(Transform transform)
		{		
			Size size = Size.Zero();
			
			UIPanel panel = transform.GetComponent<UIPanel>();
			if (panel != null) {
				size.width = panel.width * panel.transform.localScale.x;
				size.height = panel.height * panel.transform.localScale.y;
			}
			return size;
		}

		public Boundary GetPanelBoundary(Transform transform)
		{
			return GetPanelBoundary(transform, null);
		}
		
		/// <summary>
		/// Same as GetWidgetBoundary but for a UIPanel; a transform without one yields a zero
		/// boundary.
		/// </summary>
		public Boundary GetPanelBoundary(Transform transform, Transform relativeTo)
		{
			Boundary boundary = Boundary.Zero();
			
			UIPanel panel = transform.GetComponent<UIPanel>();
			if (panel != null) {
				Vector3[] fourCorners = null;
				if (relativeTo != null) {
					fourCorners = panel.GetSides(relativeTo);
				} else {
					fourCorners = panel.GetSides(panel.transform.parent);
				}
				boundary.left = fourCorners[0].x * panel.transform.localScale.x;
				boundary.top = fourCorners[1].y * panel.transform.localScale.y;
				boundary.right = fourCorners[2].x * panel.transform.localScale.x;
				boundary.bottom = fourCorners[3].y * panel.transform.localScale.y;
			}
			return boundary;
		}
		
		/// <summary>
		/// A depth-first search that compares each child before descending into it, so the first
		/// match in pre-order wins; root itself is never compared, and the result is null when
		/// nothing matches.
		/// </summary>
		public Transform Find(Transform root, string name)
		{
			foreach (Transform child in root) {
				if (child.name == name) {
					return child;
				}
				
				Transform nephew = Find(child, name);
				if (nephew != null) {
					return nephew;
				}
			}
			
			return null;
		}

		public void RelateParentChild(Transform parent, Transform child)
		{
			RelateParentChild(parent, child, true);
		}

		/// <summary>
		/// Only the top call reparents; the recursive calls pass false, so descendants keep their
		/// parents while the parent's layer is copied down the whole subtree.
		/// </summary>
		private void RelateParentChild(Transform parent, Transform child, bool isAssignRelation)
		{
			if (isAssignRelation) {
				child.parent = parent;
			}
			child.gameObject.layer = parent.gameObject.layer;
			foreach (Transform nephew in child) {
				RelateParentChild(child, nephew, false);
			}
		}
		
		public void AdjustWidgetDepths(GameObject go, int depth)
		{
			AdjustWidgetDepths(go, depth, true);
		}
		
		/// <summary>
		/// Shifts every widget under go by one offset so that go's own widget lands on depth, e.g.
		/// a root at 4 moved to 10 gives offset 6 and a child at 5 gets 11. The go must carry a
		/// UIWidget. With applyMinDepth the result goes into minDepth and depth is unchanged;
		/// otherwise depth moves and minDepth is reset to int.MinValue.
		/// </summary>
		public void AdjustWidgetDepths(GameObject go, int depth, bool applyMinDepth)
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
			UIWidget widget = go.GetComponent<UIWidget>();
			int offset = depth - widget.depth;
			foreach (UIWidget it in widgets) {
				if (applyMinDepth) {
					it.minDepth = it.depth + offset;
				}
				else {
					it.minDepth = int.MinValue;
					it.depth += offset;
				}
			}
			
			// GetComponentsInChildren includes go itself, so the root widget is already in the
			// loop; this sets it to exactly depth.
			if (applyMinDepth) {
				widget.minDepth = depth;
			}
			else {
				widget.minDepth = int.MinValue;
				widget.depth = depth;
			}
		}
		
		public int NormalizeWidgetDepths(GameObject go, int depth)
		{
			return NormalizeWidgetDepths(go, depth, true);
		}
		
		/// <summary>
		/// Sorts the widgets with FullCompareFunc and renumbers them upward from depth. Only
		/// widgets equal to the first widget's depth share the starting value; each later widget
		/// takes the next integer even if it ties with the one before, e.g. depths 3,3,7,7 from 10
		/// become 10,10,11,12. The result is the largest widget.depth seen after assignment, which
		/// stays the old depth when applyMinDepth is true, or int.MinValue when there are no
		/// widgets.
		/// </summary>
		public int NormalizeWidgetDepths(GameObject go, int depth, bool applyMinDepth)
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
						
			int total = widgets.Length;
			int maximumDepth = int.MinValue;
			if (total > 0) {
				Array.Sort(widgets, UIWidget.FullCompareFunc);
				
				int offset = depth;
				int origin = widgets[0].depth;
				for (int i = 0; i < total; i ++) {
					UIWidget widget = widgets[i];
					if (widget.depth == origin) {
						if (applyMinDepth) {
							widget.minDepth = offset;
						}
						else {
							widget.minDepth = int.MinValue;
							widget.depth = offset;
						}
					} else {
						if (applyMinDepth) {
							widget.minDepth = ++ offset;
						}
						else {
							widget.minDepth = int.MinValue;
							widget.depth = ++ offset;
						}
					}
					
					if (widget.depth > maximumDepth) {
						maximumDepth = widget.depth;
					}
				}
			}
			
			return maximumDepth;
		}

		public UIAtlas GetAtlas(string name)
		{
			// FindObjectsOfTypeAll also returns inactive and asset objects, and the first name
			// match is returned, or null.
			UIAtlas[] atlases = Resources.FindObjectsOfTypeAll<UIAtlas>();
			foreach (UIAtlas atlas in atlases) {
				if (atlas.name == name) {
					return atlas;
				}
			}
			
			return null;
		}
		
		public Material GetMaterial(string name)
		{
			Material[] materials = Resources.FindObjectsOfTypeAll<Material>();
			foreach (Material material in materials) {
				if (material.name == name) {
					return material;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Returns the first camera reported by FindObjectsOfType for which LayerCullingIncludes
		/// accepts the transform's layer, or null if none does.
		/// </summary>
		public Camera GetCamera(Transform tranform)
		{
			// Uses the layer of the given transform.
			int layer = tranform.gameObject.layer;
			foreach (Camera camera in FindObjectsOfType<Camera>()) {
				if (camera.LayerCullingIncludes(layer)) {
					return camera;
				}
			}
			
			return null;
		}

		public void OnApplicationQuit()
		{
			isApplicationQuit = true;
		}
		
		public void OnDestroy()
		{
			// Destroying the component clears the instance, so the next GetInstance builds the
			// hierarchy again.
			ReleaseInstance();
		}
	}
}
