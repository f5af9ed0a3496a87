/*
 * Names the two banner placements, Top and Bottom, with values 0 and 1.
 */
using UnityEngine;
    public enum BannerPostion
    {
        Top,
        Bottom
    };
