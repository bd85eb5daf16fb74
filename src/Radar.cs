/*
 * Draws a radar in OnGUI: a background texture placed by setMapLocation at a screen anchor or a
 * custom point, plus a 4x4 blip for each object tagged enemyTag. Each blip is placed by turning
 * the enemy's offset from centerObject into a distance and a bearing relative to centerObject's
 * yaw. The result is scaled by mapScale, and blips beyond a fixed window around the center are
 * dropped.
 */
using System;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class Radar : MonoBehaviour
{
    public Texture blip;
    public Texture blipChasing;
    public Texture radarBG;
    public Transform centerObject;
    public float mapScale = 0.3f;
    public int mapSizePercent = 15;
    public string enemyTag = "Enemy";
    public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
    /// <summary>
    /// mapWidth, mapHeight and mapCenter come from setMapLocation, which Start calls; later changes
    /// to radarLocation or screen size need another call.
    /// </summary>
    float mapWidth;
    float mapHeight;
    Vector2 mapCenter;
    public Vector2 mapCenterCustom;

    public virtual void Start()
    {
        setMapLocation();
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(mapCenter.x - (mapWidth / 2),
        mapCenter.y - (mapHeight / 2), mapWidth, mapHeight), radarBG);
        DrawBlipsForEnemies();
    }

    public virtual void drawBlip(object go, object aTexture)
    {
        Vector3 goPosition = ((GameObject)go).transform.position;
        float distance = Vector3.Distance(centerObject.position, goPosition);
        float sin = (centerObject.position.x - goPosition.x);
        float cos = (centerObject.position.z - goPosition.z);
        // With yaw 0 and an enemy 10 units ahead on +z: sin is 0, cos is -10, Atan2 gives 180 and
        // angle is -90. So blipX is 0 and blipY is -10, and times 0.3 that is -3, three pixels
        // above center; ahead is up.
        float angle = (((Mathf.Atan2(sin, cos) * Mathf.Rad2Deg) - 270) - centerObject.eulerAngles.y);
        // An enemy 10 units to the right gives Atan2 -90 and angle -360, so blipX is 3 and the
        // blip sits right of center.
        float blipX = (distance * Mathf.Cos((angle * Mathf.Deg2Rad)));
        float blipY = (distance * Mathf.Sin((angle * Mathf.Deg2Rad)));
        blipX = (blipX * mapScale);
        blipY = (blipY * mapScale);
        // Only blips strictly inside 52 pixels left or right and 32 up or down from the center are
        // drawn, whatever the background's real size.
        if ((((!(blipX >= 52) && !(blipX <= -52)) && !(blipY >= 32)) && !(blipY <= -32)))
        {
            // The blip rectangle's top-left corner, not its middle, sits at the offset point, one
            // pixel up.
            GUI.DrawTexture(new Rect(mapCenter.x + blipX, mapCenter.y + blipY - 1, 4f, 4f), (Texture)aTexture);
        }
    }

    public virtual void DrawBlipsForEnemies()
    {
        var goArray = GameObject.FindGameObjectsWithTag(enemyTag);
        foreach (var go in goArray)
        {
            // Every enemy gets the blipChasing texture.
            drawBlip(go, blipChasing);
        }
    }

    public virtual void setMapLocation()
    {
        // Each anchor puts the background's center half its size in from the chosen edges; with an
        // 800x600 screen and a 128x128 texture, bottomRight gives (736, 536).
        mapWidth = radarBG.width;
        mapHeight = radarBG.height;
        if ((radarLocation == radarLocationValues.topLeft))
        {
            mapCenter = new Vector2((mapWidth / 2), (mapHeight / 2));
        } else
        {
            if ((radarLocation == radarLocationValues.topCenter))
            {
                // Screen.width is an int, so the halving is integer division: a width of 1025
                // gives 512.
                mapCenter = new Vector2((Screen.width / 2), (mapHeight / 2));
            } else
            {
                if ((radarLocation == radarLocationValues.topRight))
                {
                    mapCenter = new Vector2((Screen.width - (mapWidth / 2)), (mapHeight / 2));
                } else
                {
                    if ((radarLocation == radarLocationValues.middleLeft))
                    {
                        mapCenter = new Vector2((mapWidth / 2), (Screen.height / 2));
                    } else
                    {
                        if ((radarLocation == radarLocationValues.middleCenter))
                        {
                            mapCenter = new Vector2((Screen.width / 2), (Screen.height / 2));
                        } else
                        {
                            if ((radarLocation == radarLocationValues.middleRight))
                            {
                                mapCenter = new Vector2((Screen.width - (mapWidth / 2)), (Screen.height / 2));
                            } else
                            {
                                if ((radarLocation == radarLocationValues.bottomLeft))
                                {
                                    mapCenter = new Vector2((mapWidth / 2), (Screen.height - (mapHeight / 2)));
                                } else
                                {
                                    if ((radarLocation == radarLocationValues.bottomCenter))
                                    {
                                        mapCenter = new Vector2((Screen.width / 2), (Screen.height - (mapHeight / 2)));
                                    } else
                                    {
                                        if ((radarLocation == radarLocationValues.bottomRight))
                                        {
                                            mapCenter = new Vector2((Screen.width - (mapWidth / 2)), (Screen.height - (mapHeight / 2)));
                                        } else
                                        {
                                            if ((radarLocation == radarLocationValues.custom))
                                            {
                                                // If radarLocation matches none of these values,
                                                // mapCenter keeps its previous value, which starts
                                                // at zero.
                                                mapCenter = mapCenterCustom;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
