/// <summary>
/// Car kinds of the catalogue; the value is the car's ID.
/// </summary>
public enum CarsKinds
{
    AlfaTown = 0,
    GreenSun = 1,
    MelonS = 2,
    FamilyPart = 3,
    BigJim = 4,
    AlfaTownSport = 5,
    Solo = 6,
    Dominator = 7,
    MotorX = 8,
    Discharge = 10,
    AmbulanceCar = 11,
    StormRider = 12,
    Blues = 13,
    BankCar = 14,
    LittleCargo = 15,
    Police2 = 17
}
