/*
 * Switches the map between day and night looks. It recolours roads, retextures buildings,
 * barriers, ground quads and sky, and sets the fog colour. ResetScene stores the chosen DayTime in
 * MapScreen.currentDayTime, updates the tagged map geometry, and then calls OnMapStart. OnMapStart
 * reads that stored value back for ground, sky and fog, and it can also be called on its own to
 * reapply the stored mode. Textures are loaded from Resources once, when the static fields
 * initialize.
 */
using System.IO;
using ActionStreetMap.Explorer.Themes;
using UnityEngine;

public class MapDayNightController
{
    public static Color roadDayColor = new Color(0.12f, 0.12f, 0.12f);
    public static Color roadNightColor = new Color(0.31f, 0.41f, 0.50f);

    public static Color fogDayColor = new Color(1f,0.91f,0.67f);
    public static Color fogNightColor = new Color(0.9f,0.92f,1f);

    /// <summary>
    /// These loads run when the class is first used. A missing resource leaves the field null.
    /// </summary>
    public static Texture buildingsDayTexture = Resources.Load(Path.Combine("Textures", "House")) as Texture;
    public static Texture buildingsNightTexture = Resources.Load(Path.Combine("Textures", "HouseNight")) as Texture;

    public static Texture quadDayTexture = Resources.Load(Path.Combine("Textures", "Ground01")) as Texture;
    public static Texture quadNightTexture = Resources.Load(Path.Combine("Textures", "GroundNight01")) as Texture;

    public static Texture skyDayTexture = Resources.Load(Path.Combine("Textures", "sky_day")) as Texture;
    public static Texture skyNightTexture = Resources.Load(Path.Combine("Textures", "sky_Night")) as Texture;

    //метод сброса основных цветов и текстур
    public static void ResetScene(DayTime currentDayTime)
    {
        // This must be stored before OnMapStart runs below, because that method reads the mode
        // from here instead of taking it as a parameter.
        MapScreen.currentDayTime = currentDayTime;

        //дороги
        GameObject[] objects = GameObject.FindGameObjectsWithTag("osm.road");
        Color roadColor = (currentDayTime == DayTime.Day) ? MapDayNightController.roadDayColor : MapDayNightController.roadNightColor;

        foreach (GameObject obj in objects)
        {
            // Road, building and barrier meshes are expected on the first child. Objects with no
            // children, or with no MeshRenderer on that child, are skipped.
            if(obj.transform.childCount == 0)
            {
                continue;
            }

            var rend = obj.transform.GetChild(0).GetComponent<MeshRenderer>();
            if(rend == null)
            {
                continue;
            }
            // Reading Renderer.material gives each road its own material instance, so the colour
            // change does not alter the shared asset.
            rend.material.SetColor("_ColorRili", roadColor);
        }

        //здания
        Texture buildingsTexture = (currentDayTime == DayTime.Day) ? MapDayNightController.buildingsDayTexture : MapDayNightController.buildingsNightTexture;

        objects = GameObject.FindGameObjectsWithTag("osm.building");

        foreach (GameObject obj in objects)
        {

            if(obj.transform.childCount == 0)
            {
                continue;
            }

            var rend = obj.transform.GetChild(0).GetComponent<MeshRenderer>();
            if(rend == null)
            {
                continue;
            }
            rend.material.mainTexture = buildingsTexture;
        }

        // Barriers receive the same day or night texture as buildings.
        objects = GameObject.FindGameObjectsWithTag("osm.barrier");

        foreach (GameObject obj in objects)
        {

            if(obj.transform.childCount == 0)
            {
                continue;
            }

            var rend = obj.transform.GetChild(0).GetComponent<MeshRenderer>();
            if(rend == null)
            {
                continue;
            }
            rend.material.mainTexture = buildingsTexture;
        }


        MapDayNightController.OnMapStart();

    }

    public static void OnMapStart()
    {
        DayTime currentDayTime = MapScreen.currentDayTime;

        //основу карты
        Texture quadTexture = (currentDayTime == DayTime.Day) ? MapDayNightController.quadDayTexture : MapDayNightController.quadNightTexture;

        GameObject[] objects = GameObject.FindGameObjectsWithTag("Quad");     
        foreach (GameObject obj in objects)
        {
            var quad = obj.GetComponent<MeshRenderer>();
            if (quad != null)
            {
                quad.material.mainTexture = quadTexture;
            }
        }

        //небо 
        quadTexture = (currentDayTime == DayTime.Day) ? MapDayNightController.skyDayTexture : MapDayNightController.skyNightTexture;


        objects = GameObject.FindGameObjectsWithTag("Sky");     
        foreach (GameObject obj in objects)
        {
            var quad = obj.GetComponent<MeshRenderer>();
            if (quad != null)
            {
                quad.material.mainTexture = quadTexture;
            }
        }

        // Fog is switched on in both modes; only its colour differs.
        RenderSettings.fogColor = (currentDayTime == DayTime.Day) ? MapDayNightController.fogDayColor : MapDayNightController.fogNightColor;
        RenderSettings.fog = true;
    }
}
