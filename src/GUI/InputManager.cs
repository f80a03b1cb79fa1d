namespace RTSEngine.GUI
{
    /// <summary>
    /// Manage inputs
    /// </summary>
    public class InputManager
    {
        
    }
}
