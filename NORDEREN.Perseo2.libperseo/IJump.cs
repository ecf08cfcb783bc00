namespace NORDEREN.Perseo2.libperseo
{
    /// <summary>
    /// Moves the program to a scene or category and runs cells; the main window implements it and
    /// hands itself to Perseo.Jumper.
    /// </summary>
    public interface IJump
    {
        void Jump(int escena);
        void Jump(string escenaID);
        void JumpCategory(string catID);
        void Run(int scene, int button);
        void RunText(string str);
    }
}
