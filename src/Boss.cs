using UnityEngine;

/// <summary>
/// 教学关首领 (child of BossNpc): TeachStep sets its attack timer and attack state.
/// </summary>
public class Boss : MonoBehaviour
{
    public int attackTime1;
    public int attActSta;
}
