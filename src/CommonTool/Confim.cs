/*
 * Declares Confim, a parameterless delegate returning void, in CommonTool.
 */
namespace CommonTool
{
    public delegate void Confim();
}
