// The buildings' type is the map's object type: one enum, GameMaps.MappedObject.ObjectType, that
// the building entry (TriggerMapElement, EnterToHousePanel, ControllerEnterToBuilding) names
// ObjectType.
global using ObjectType = GameMaps.MappedObject.ObjectType;
