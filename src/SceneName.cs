/*
 * Lists scene identifiers; Empty is 0 and the others follow from 1 in declaration order, so
 * reordering them changes their values.
 */
using UnityEngine;

/// <summary>
/// 场景名称
/// </summary>
public enum SceneName
{
    Empty = 0,
    BuildingSiteScene,
    ClassScene,
    CommercialStreetScene,
    GymScene,
    HomeScene,
    HousingEstateScene,
    LibraryInsideScene,
    LibraryOutSideScene,
    SchoolScene,
    GymOutside,
}
