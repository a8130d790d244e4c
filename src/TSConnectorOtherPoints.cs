using System.Xml.Serialization;

// Класс соединительных точек.
[System.Serializable]
public class TSConnectorOtherPoints {
    /// <summary>
    /// The XML names a1..a3 are what gets stored. Renaming them breaks saved files, while renaming
    /// the fields does not.
    /// </summary>
    [XmlElement("a1")] public int lane = -1;		// Индекс точки назначения траектории точки маршрута.
    [XmlElement("a2")] public int connector = -1;	// Индекс соединительного элемента траектории точки маршрута.
    /// <summary>
    /// The -1 defaults lie outside any valid index.
    /// </summary>
    [XmlElement("a3")] public int pointIndex = -1;	// Указатель индекса точки траектории маршрута.
}
