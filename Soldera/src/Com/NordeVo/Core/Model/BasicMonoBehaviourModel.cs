/*
 * MonoBehaviour-based model base adding nothing to BasicMonoBehaviourGameActor.
 */
using Com.NordeVo.Core.Model;
using UnityEngine;

namespace Com.NordeVo.Core.Model
{
    public class BasicMonoBehaviourModel : BasicMonoBehaviourGameActor
    {
        public BasicMonoBehaviourModel() : base()
        {
        }
    }
}
