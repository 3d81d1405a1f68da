public interface OvertakeListener
{
    void OnOvertakeDone(float speed);
}
