/// <summary>
/// The player's lives; losing the last one fails the stage.
/// </summary>
[System.Serializable]
public class Life
{
    public int currentLife = 3;

    public void Damage()
    {
        if (currentLife <= 0)
            return;
        currentLife--;
        if (currentLife == 0)
            StageManager.Current.OnFailure();
    }
}
