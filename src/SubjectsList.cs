/*
 * Lists subjects from Chinese at 0 to Empty at 4.
 */
using System;

public enum SubjectsList
{
    Chinese = 0,
    Math,
    English,
    OtherSub,  //随机科目
    Empty,
}
