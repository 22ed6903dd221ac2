/*
 * A rival on the map whose nick and cup count are random values. They are filled one frame after
 * EnsureCreated runs on the fake-data controller.
 */
using ActionStreetMap.Core.Localization;
using UnityEngine;
using System.Collections;
using engine.unity;
using engine.network;

public class EnemyPoint : MonoBehaviour
{
    public string nick;
    public int cups;
    private TrainerData _trainerData;

    public void SetEnemyData(TrainerData trainerData)
    {
        _trainerData = trainerData;

        StartCoroutine(SetEnemyFakeData());
    }

    IEnumerator SetEnemyFakeData()
    {
        PlayerFakeDataController.Get.EnsureCreated();
        yield return null;

        nick = PlayerFakeDataController.Get.GetRandomNickName(12);
        cups = PlayerFakeDataController.Get.GetRandomCups();
    }
}
