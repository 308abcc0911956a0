/// <summary>
/// Holds a card's stats and grid placement as public fields, with defaults set in the constructor.
/// Other components read them; for example, s_CardAnimationDistribution checks isDead before
/// returning to idle.
/// </summary>
[System.Serializable]
public class s_CardParams : UnityEngine.MonoBehaviour
{
    public string type;
    public string label;
    public new string name;
    public int armor;
    public int life_CUR;
    public int life_MAX;
    public int damage_MIN;
    public int damage_MAX;
    public float speedAttack;
    public int cell;
    public int row;
    public int damagerow;
    public int damagecell;
    public bool isDead;
    public bool isBoneAnimation;
    public bool isPaling = false;
    public UnityEngine.GameObject palingGO;
    public float _chanceForCritToHealthNpc;
    public float _chanceForCritToIllNpc;
    public s_CardParams()
    {
        type = "tower";
        label = "managenerator";
        name = "build name";
        // A card starts at full life, with life_CUR equal to life_MAX.
        life_CUR = 100;
        life_MAX = 100;
        damage_MIN = 1;
        damage_MAX = 10;
        speedAttack = 10;
        cell = -1;
        row = -1;
        damagerow = -1;
        damagecell = -1;
        _chanceForCritToHealthNpc = 15;
        _chanceForCritToIllNpc = 30;
    }
    public virtual void Main()
    {
    }
}
