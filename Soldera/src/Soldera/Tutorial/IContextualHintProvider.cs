namespace SOLDERA.Tutorial
{
    public interface IContextualHintProvider
    {
        void ShowHint( string contextualId );
        // Call this function when you just want to know
        bool HasSeen( string contextualID );
    }
}
