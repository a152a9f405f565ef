namespace SOLDERA.Map
{
    using Com.NordeVo.Utility;

    /// <summary>
    /// Describes a newly purchased building.
    /// </summary>
    public class BuildingForSale : Building, IBuildingForSale
    {
        /// <summary>
        /// Adds no state and behaves as a Building with the given level.
        /// </summary>
        public BuildingForSale(BuildingLevel level) : base(level)
        {
        }
    }
}
