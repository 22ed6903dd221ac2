/// <summary>
/// A trainer on the map, with the nick shown over it; lives for its lifeTimeOnMap.
/// </summary>
public class TrainerPoint : MapGamePoint
{
    public string nick = string.Empty;

    public void SetTrainerData(int i, int j, TrainerData trainerData)
    {
        nick = trainerData.title;
        Init(i, j);
        AppearPoint();
        SetlifeTime(trainerData.lifeTimeOnMap);
    }
}
