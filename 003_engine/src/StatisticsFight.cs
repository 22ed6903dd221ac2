/*
 * Keeps per-player fight results keyed by Photon id, creating an entry the first time an id is
 * read.
 */
using System.Collections.Generic;

public sealed class StructureStatistics
{
    public int PhotonId { get; set; }
    public float TimeFinish { get; set; }
}

public sealed class StatisticsFight
{
    private Dictionary<int, StructureStatistics> _statistics = new Dictionary<int, StructureStatistics>();

    public StructureStatistics this[int photonId]
    {
        get
        {
            StructureStatistics structureStatistics = null;
            // Reading an unknown id adds a new entry with PhotonId set and TimeFinish at 0, so the
            // indexer never returns null.
            if (this._statistics.TryGetValue(photonId, out structureStatistics) == false)
            {
                structureStatistics = new StructureStatistics() { PhotonId = photonId };
                this._statistics.Add(photonId, structureStatistics);
            }
            return structureStatistics;
        }
    }
}
