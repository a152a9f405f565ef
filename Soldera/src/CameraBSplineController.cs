/*
 * Holds an editable list of camera control points, each pairing a camera position with the point
 * the camera looks at, for a B-spline camera path. Positions and Interests split that list into
 * separate vector arrays in the same order, and Reset seeds a straight default path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

    [RequireComponent (typeof(Camera))]
    public class CameraBSplineController : MonoBehaviour
    {
        public float StartTime;
        public float EndTime = 5f;
        public float CurrentTime;
        
        public List<ControlPoint> controlPoints = new List<ControlPoint>();
        
        private Camera _splineCamera = null;

        /// <summary>
        /// Fetches the Camera on first use and reuses it after that; RequireComponent keeps one on
        /// the same GameObject.
        /// </summary>
        private Camera splineCamera {
            get {
                if (_splineCamera == null) {
                    _splineCamera = GetComponent<Camera>();
                }
                return _splineCamera;
            }
        } 

        /// <summary>
        /// Builds a new array on every read, so index i matches controlPoints[i]; a copy kept
        /// across list edits goes stale.
        /// </summary>
        public Vector3[] Positions {
            get {
                Vector3[] controlPointsToVector = new Vector3[controlPoints.Count];
                for (int i = 0; i < controlPoints.Count; ++i) {
                    controlPointsToVector [i] = controlPoints [i].position;
                }

                return controlPointsToVector;
            }
        }
        
        public Vector3[] Interests {
            get {
                Vector3[] controlPointsToVector = new Vector3[controlPoints.Count];
                for (int i = 0; i < controlPoints.Count; ++i) {
                    controlPointsToVector [i] = controlPoints [i].interest;
                }

                return controlPointsToVector;
            }
        }

        public Vector3 CurrentPosition { get; private set; }
        public Vector3 CurrentInterest { get; private set; }
        
        public void MoveTo(float time) {
        }

        /// <summary>
        /// Needs at least two points or the indexing throws ArgumentOutOfRangeException; the new
        /// point takes the last-minus-second-to-last offset, e.g. positions (2,0,0) and (3,0,0)
        /// give (1,0,0).
        /// </summary>
        public void AddControlPoint() {
            Vector3 position = controlPoints [controlPoints.Count - 1].position - controlPoints [controlPoints.Count - 2].position;
            Vector3 interest = controlPoints [controlPoints.Count - 1].interest - controlPoints [controlPoints.Count - 2].interest;

            AddControlPoint(position, interest);
        }


        public void AddControlPoint(Vector3 position, Vector3 interest) {
            controlPoints.Add(new ControlPoint(position, interest));
        }

        /// <summary>
        /// Seeds only when there are fewer than four points, the fewest BSpline.GetPoints turns
        /// into a segment; with one to three points already present, the four defaults are appended
        /// after them.
        /// </summary>
        public void Reset() {
            if (controlPoints.Count < 4) {
                AddControlPoint (new Vector3 (0, 0, 0), new Vector3 (0, 0, 1));
                AddControlPoint (new Vector3 (1, 0, 0), new Vector3 (1, 0, 1));
                AddControlPoint (new Vector3 (2, 0, 0), new Vector3 (2, 0, 1));
                AddControlPoint (new Vector3 (3, 0, 0), new Vector3 (3, 0, 1));
            }
        }

        [System.Serializable ()]
        public class ControlPoint {
            public Vector3 position;
            public Vector3 interest;

            public ControlPoint(Vector3 position, Vector3 interest) {
                this.position = position;
                this.interest = interest;
            }
        }
    }
