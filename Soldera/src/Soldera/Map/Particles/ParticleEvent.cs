using Shop;
using UnityEngine;

namespace Soldera.Map.Particles
{
    /// <summary>
    /// Asks for resource particles flying from SourceEntity to the header: one system of
    /// ParticleType, or, through SetMultiple, one system per resource of a reward.
    /// </summary>
    public class ParticleEvent : Com.NordeVo.Core.Event.IEventData
    {
        /// <summary>
        /// Particle (the default) flies particles one by one; Explosion bursts them out first.
        /// </summary>
        public enum SystemType
        {
            Particle,
            Explosion
        }

        public class Multiple
        {
            public int cc1;
            public int cc2;
            public int cc3;
            public int tc;
            public int sc;
            public int ip;
            public int xp;
        }

        private Multiple _multiple = new Multiple();

        public SystemType FxType { get; set; }
        public SolderaParticleType ParticleType { get; set; }
        public int ParticlesCount { get; set; }
        public Vector3 PositionOffset { get; set; }
        public Vector3 DestinationOffset { get; set; }
        public object SourceEntity { get; set; }
        public long TerritoryId { get; set; }

        public Multiple multiple
        {
            get { return _multiple; }
        }

        public void SetMultiple(Transaction reward)
        {
            SetMultiple(reward, 0, FxType);
        }

        /// <summary>
        /// A null reward gives no currency particles.
        /// </summary>
        public void SetMultiple(Transaction reward, int influencePoints, SystemType fxType)
        {
            _multiple.cc1 = reward == null ? 0 : reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1);
            _multiple.cc2 = reward == null ? 0 : reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2);
            _multiple.cc3 = reward == null ? 0 : reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3);
            _multiple.tc = reward == null ? 0 : reward.GetItemValue(CurrencyType.TROOP_CURRENCY);
            _multiple.sc = reward == null ? 0 : reward.GetItemValue(CurrencyType.STRONG_CURRENCY);
            _multiple.ip = influencePoints;
            _multiple.xp = 0;
            FxType = fxType;
        }
    }
}
