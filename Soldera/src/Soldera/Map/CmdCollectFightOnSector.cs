/*
 * Controller that accepts an ISectorManager without keeping it. Its handler does nothing with any
 * event, and Dispose only calls the base.
 */
namespace SOLDERA.Map
{
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Core.Controller;


    public class CmdCollectFightOnSector : BasicController
    {

        public CmdCollectFightOnSector(ISectorManager i_sectorManager)
        {

        }



        public override void HandleEvent(string eventType, IEventData data)
        {

            
        }

        public override void Dispose()
        {


            base.Dispose();
        }

    }
}
