// A stand-in for the vehicle-physics package's RCC_Demo, which can't be had here: only the static
// index of the chosen vehicle, which its driving scene reads.
public class RCC_Demo
{
    public static int selectedCarIndex;
}
