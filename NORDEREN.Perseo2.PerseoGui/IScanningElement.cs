namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// An element that scanning highlights in turn and that a switch starts and stops.
    /// </summary>
    public interface IScanningElement
    {
        bool Highlighted { get; set; }

        void Start();

        void Stop();
    }
}
