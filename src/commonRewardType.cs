using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;


enum commonRewardType
{
    SyntherisLevelUp=1,
    BuildLevelUp
}
