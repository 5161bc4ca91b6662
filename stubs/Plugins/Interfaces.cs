// Stand-ins for the quit and pause interfaces that AppQuit and TimePause implement.
public interface IQuittable
{
    void OnQuit();
}

public interface IPausable
{
    void OnPause();
    void OnUnPause();
}
