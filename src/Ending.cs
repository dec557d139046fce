/*
 * Enumerates named endings, with None as the default zero value.
 */
using UnityEngine;

public enum Ending{
    None,
    TechNeck,
    CyberBabe,
    Hacked,
    BossHappy,
    BossBossUnhappy
}
