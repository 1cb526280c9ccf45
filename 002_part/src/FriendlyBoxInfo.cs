/*
 * Serializable plain data for one box: three stats matching FriendlyBoxPhysics, and the eye, mouth
 * and accessory indices taken by GenerateFace(int, int, int). Accesory defaults to -1, which that
 * overload shows as no accessory. The class is not a MonoBehaviour, so Unity never calls its Start
 * and Update.
 */
using UnityEngine;
using System;

[Serializable]
public class FriendlyBoxInfo
{
    //modules
    [SerializeField]
    private  int constitution;

    public  int Constitution
    {
        get { return constitution; }
        set { constitution = value; }
    }

    [SerializeField]
    private  int speed;

    public  int Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    [SerializeField]
    private  int strength;

    public  int Strength
    {
        get { return strength; }
        set { strength = value; }
    }

    //faces
    [SerializeField]
    private  int eyes;

    public  int Eyes
    {
        get { return eyes; }
        set { eyes = value; }
    }

    [SerializeField]
    private  int mouth;

    public  int Mouth
    {
        get { return mouth; }
        set { mouth = value; }
    }

    [SerializeField]
    private  int accesory = -1;

    public  int Accesory
    {
        get { return accesory; }
        set { accesory = value; }
    }

    public  void Start()
    {
    }

    public  void Update()
    {
    }
}
