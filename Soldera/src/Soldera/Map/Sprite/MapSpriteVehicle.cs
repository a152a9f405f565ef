/*
 * A map sprite for a vehicle travelling to a tile: a background sprite with two children, a
 * rotated circle arrow and a type-specific icon, moved together along a straight line. The
 * constructor picks the start point and timing. With travelFromCoordFrom it starts at CoordFrom
 * and takes total and remaining seconds from the travel countdown; otherwise it starts at the
 * given source and uses the whole countdown span for both. Each post-processing pass rescales the
 * sprite, to zero when hidden, and lerps its position by the elapsed fraction of travel time,
 * counting remainingTime down by the frame delta.
 */
using UnityEngine;
using HQ;

using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite
{
    public class MapSpriteVehicle : MapSprite
    {
        private const float size = 0.25f;

        /// <summary>
        /// Key under which MapVehicleSpriteSubscriber stores this sprite; copied from CoordTo.id.
        /// </summary>
        public long DestinationId;

        public IVehicleComing VehicleComing;

        // Get/Set
        public Vector3 startPos { get; private set; }
        public Vector3 destination { get; private set; }
        private Vector3 direction;

        // countdown
        private float totalTime;
        private float remainingTime;

        // Sprites
        private MapSprite circleArrow;
        private MapSprite mainIcon;
        private UILabel countdownLabel;
        private UISlider progressBar;

        private MotionLine motionLine;

        // visibility
        bool _visible = true;
        /// <summary>
        /// Factor in the per-frame scale: 1 when visible and 0 when hidden, so hiding shrinks the
        /// sprite to nothing rather than removing it.
        /// </summary>
        float visibilityScale = 1f;

        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                _visible = value;
                visibilityScale = _visible ? 1f : 0f;
            }
        }

        public override UnityEngine.Vector3 position
        {
            get
            {
                return base.position;
            }
            set
            {
                base.position = value;
            }
        }

        /// <summary>
        /// The marker counts as animated while the base sprite or either child is still animating.
        /// </summary>
        public override bool isAnimated
        {
            get
            {
                return base.isAnimated || circleArrow.isAnimated || mainIcon.isAnimated;
            }
        }

        public MapSpriteVehicle(IVehicleComing vehicle, Vector3 source, bool travelFromCoordFrom = false)
            : base("Vehicle", "vehicle_moving_bg", Vector3.zero, size, size)
        {
            SetModelInfo(vehicle);
            BuildMarkerSprites(vehicle.Vehicle.VehicleType);

            // GetRatioFromCountdown also sets totalTime and remainingTime from the countdown, and
            // leaves both at 0 when the countdown is null.
            float ratioFromCountdown = (travelFromCoordFrom) ? GetRatioFromCountdown(vehicle.Vehicle.TravelCountdown) : 0f;
            if (!travelFromCoordFrom)
                this.totalTime = this.remainingTime = (float)vehicle.Vehicle.TravelCountdown.GetTimeSpan().TotalSeconds;

            if (travelFromCoordFrom)
            {
                InitMarker((TileCoordQr)vehicle.CoordFrom, (TileCoordQr)vehicle.CoordTo, ratioFromCountdown);
            }
            else
            {
                InitMarker(source, (TileCoordQr)vehicle.CoordTo);
            }
        }

        private void SetModelInfo(IVehicleComing vehicleComing)
        {
            this.VehicleComing = vehicleComing;
            this.layer = SpriteLayerTag.Moving;
            this.DestinationId = vehicleComing.CoordTo.id;
        }

        private void BuildMarkerSprites(VehicleType vehicleType)
        {
            registerAsPostProcessed();

            circleArrow = new MapSprite(name + " CircleArrow", "vehicle_moving_fg", Vector3.zero, size, size);
            circleArrow.SetIndexOffset(4);
            this.addChild("CircleArrow", circleArrow);

            string iconName;
            // Scouts get the scout icon; every other vehicle type uses the troops icon.
            if (vehicleType == VehicleType.SCOUT)
            {
                iconName = "icon_mini_movingscout";
            }
            else
            {
                iconName = "icon_mini_movingtroops";
            }

            mainIcon = new MapSprite(name + " Icon", iconName, Vector3.zero, 0.125f, 0.125f);
            mainIcon.SetIndexOffset(8);
            this.addChild("mainIcon", mainIcon);
        }

        private void buildMotionLine(Vector3 source, IVehicleComing vehicle)
        {
            // create the game object that will hold the motionline
            GameObject motionLineObject = new GameObject(this.name + " - motion line");
            motionLineObject.transform.position = source + map.worldOffset + map.offsetFromInitialLocation;

            // add the motionline script and attach to target
            this.motionLine = motionLineObject.AddComponent<MotionLine>();
            this.motionLine.init(this, vehicle, map.worldOffset, 0.05f);
        }

        private float GetRatioFromCountdown(SOLDERA.Timer.Countdown countdown)
        {
            if(countdown == null)
            {
                return 0;
            }
            totalTime = (float)countdown.GetTimeSpan().TotalSeconds;
            // Example: a 60 s countdown with 45 s left gives totalTime 60 and remainingTime 45, so
            // movement resumes a quarter of the way along (1 - 45/60).
            remainingTime = (float)countdown.GetTimeSpanToEnd().TotalSeconds;
            return (float)countdown.GetProgressPercentage();
        }

        /// <summary>
        /// Needed for vehicle based on monster for now, because we don't know their initial coordinate.
        /// </summary>
        private void InitMarker(Vector3 from, TileCoordQr to, float ratio = 0f)
        {
            this.startPos = from;
            this.destination = to.oddrToWorld();

            Vector3 worldVectorFrom = startPos.getWorldVector(destination);

            Vector3 worldVector = worldVectorFrom;
            destination = startPos + worldVector;


            PlaceMarker(ratio);
        }

        private void InitMarker(TileCoordQr from, TileCoordQr to, float ratio = 0f)
        {
            this.startPos = from.oddrToWorld();
            this.destination = to.oddrToWorld();

            PlaceMarker(ratio);
        }

        private void PlaceMarker(float ratio)
        {
            // The position starts at the world offset alone; the next postProcessAnimation moves
            // it onto the travel line.
            this.position = map.worldOffset;

            AlignCircleWithDirection();

            this.minScreenScale = size;
            this.maxScreenScale = 2;
        }

        override public void postProcessAnimation()
        {
            scaleTo(Vector3.one * getClampedScale() * visibilityScale, 0, 0, AnimatedInterpolationMode.EaseInOut);

            // remainingTime keeps falling past zero after arrival, but Vector3.Lerp clamps the
            // factor to 1, so the sprite rests at the destination.
            remainingTime -= Time.deltaTime;

            // Both ends add the current world offset each frame, so the path follows map
            // scrolling. With 10 s total and 4 s left, the sprite sits 60% of the way along.
            position = Vector3.Lerp(this.startPos + map.worldOffset, this.destination + map.worldOffset, 1 - remainingTime / totalTime);
            
        }

        void AlignCircleWithDirection()
        {
            // Vector3.Angle gives 0 to 180 degrees from +z, and the sign of the dot product with
            // +x makes leftward headings negative. For example, travel along -x gives -90, and
            // then 45 is added.
            direction = destination - startPos;
            float signedAngle = Vector3.Angle(Vector3.forward, direction);
            signedAngle *= Mathf.Sign(Vector3.Dot(Vector3.right, direction));
            circleArrow.rotateBy(signedAngle+45, 0, AnimatedInterpolationMode.EaseInOut);
        }

        public override void destroy()
        {
            base.destroy();
        }

        void StartTravel(SOLDERA.Timer.Countdown countdown)
        {
            countdown.AddTickListener(OnTravelCountdown, SOLDERA.Timer.TickInterval.SECOND_1);

            OnTravelCountdown(countdown);
        }

        void OnTravelCountdown(SOLDERA.Timer.Countdown countdown)
        {
            // Resynchronises both times from the countdown, overriding the per-frame decrement.
            totalTime = (float)countdown.GetTimeSpan().TotalSeconds;
            remainingTime = (float)countdown.GetTimeSpanToEnd().TotalSeconds;
        }

        Vector3 dimensions = Vector3.up;
        Vector3 pos = Vector3.zero;

        public override void drawGizmos()
        {
            // Draws only for the map camera: a red wire box of the sprite bounds, with rect y
            // mapped to world z, shifted by the offset from the initial location.
            if (Camera.current != map.mapCamera)
            {
                return;
            }

            dimensions.x = bounds.width;
            dimensions.z = bounds.height;
            pos.x = bounds.center.x;
            pos.z = bounds.center.y;

            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);
        }
    }
}
