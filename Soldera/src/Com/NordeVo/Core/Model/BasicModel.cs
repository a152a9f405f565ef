/*
 * Model base class adding no members to BasicGameActor.
 */
using Com.NordeVo.Core.Model;

namespace Com.NordeVo.Core.Model
{
    public class BasicModel : BasicGameActor
    {
        public BasicModel() : base()
        {
        }
    }
}
