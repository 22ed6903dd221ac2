/*
 * On start, scales two child objects from the current cube's radar skills. Child 0 is scaled by
 * the radar scale divided by 2, and child 1 by the radar radius divided by 1.35.
 */
using UnityEngine;

public class PlayerRadar : MonoBehaviour
{
	void Start ()
	{
	    var radarScale = ArtikulController.Get.GetSkill(ArtikulController.Get.GetCubeData().id, SkillId.SKILL_RADAR_SCALE).floatValSum;
	    var maxRadius = ArtikulController.Get.GetSkill(ArtikulController.Get.GetCubeData().id, SkillId.SKILL_RADAR_RADIUS).floatValSum;
        transform.GetChild(0).transform.localScale *= radarScale/2.0f;
        transform.GetChild(1).transform.localScale *= maxRadius / 1.35f;
    }
}
