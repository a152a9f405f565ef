/*
 * Adds marking a hint id as seen and listing every hint id with its seen flag.
 */
using System.Collections.Generic;

namespace SOLDERA.Tutorial
{
    public interface IContextualHintManager : IContextualHintProvider
    {
        // Add value in Database
        void SetAsSeen( string contextualID );
     
        IEnumerator<KeyValuePair<string , bool>> AllHasSeen { get; }
    }
}
