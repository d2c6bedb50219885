/// <summary>
/// Weather kinds; TitleMove checks for Fog to blink ghost sprites.
/// </summary>
public enum WeatherState
{
    Idle = 0,
    Snow = 1,
    Rain = 2,
    Fog = 3,
    Wind = 4,
}
