/*
 * Field attribute that only stores the label string passed to its constructor.
 */
using System;

/// <summary>
/// 在编辑器面板上给字段显示的中文标签（运行时只保存文字）
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorLabelAttribute : Attribute
{
    public string label;

    public HowinInspectorLabelAttribute(string label)
    {
        this.label = label;
    }
}
