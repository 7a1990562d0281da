// The bike's siren sources.
public class BikeSounds : VehicleAudio
{
}
