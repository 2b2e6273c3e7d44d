using Xunit;

// The engine stand-in keeps static state (scene, GUI, PlayerPrefs), so its tests run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }
