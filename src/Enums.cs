/// <summary>
/// How a dialogue line's letters are drawn; Standar draws them still.
/// </summary>
public enum Typetext
{
    Standar,
    Shy,
    Shout,
    Angry,
    Scare,
    Relax,
    Horizontal,
    happy
}

/// <summary>
/// Delay per letter of a dialogue line: Fast 0.03 s, Normal 0.05 s, Slow 0.07 s.
/// </summary>
public enum VelocityText
{
    Fast,
    Normal,
    Slow
}

/// <summary>
/// The options types show the yes/no buttons; narrador_options also hides the name and portrait.
/// </summary>
public enum TypeDialog
{
    Standar,
    Standar_options,
    narrador_options
}

/// <summary>
/// What a yes/no answer leads to: Ninguno leads nowhere, Opciones to the Si or No dialogue.
/// </summary>
public enum Resultados_dialogos
{
    Ninguno,
    Opciones
}

/// <summary>
/// The side of the map a portal is on.
/// </summary>
public enum Lado
{
    Izquierda,
    Derecha,
    Arriba,
    Abajo
}
