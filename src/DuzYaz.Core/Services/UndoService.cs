/*
 * Keeps a bounded history of undo entries, newest last, with every access guarded by one lock.
 * Push appends and then trims the oldest entries beyond the capacity (20 by default; 0 keeps
 * nothing), and PopLast removes and returns the newest entry, or null when the history is empty.
 */
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;

namespace DuzYaz.Core.Services;

public sealed class UndoService : IUndoService
{
    private readonly LinkedList<UndoEntry> _entries = new();
    private readonly object _gate = new();
    private readonly int _capacity;

    public UndoService(int capacity = 20) => _capacity = capacity;

    public int Count { get { lock (_gate) return _entries.Count; } }

    public void Push(UndoEntry entry)
    {
        ArgumentNullException.ThrowIfNull(entry);
        lock (_gate)
        {
            _entries.AddLast(entry);
            while (_entries.Count > _capacity)
                _entries.RemoveFirst();
        }
    }

    public UndoEntry? PopLast()
    {
        lock (_gate)
        {
            var node = _entries.Last;
            if (node is null) return null;
            _entries.RemoveLast();
            return node.Value;
        }
    }

    public void Clear()
    {
        lock (_gate) _entries.Clear();
    }
}
