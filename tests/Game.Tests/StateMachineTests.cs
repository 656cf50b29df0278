/*
 * Checks that the state machine changes state only along a transition that was added. Probe counts
 * how often each state is entered and exited, and a refused change leaves the current state and
 * those counts as they were.
 */
using Game.Core;
using Xunit;

public class StateMachineTests
{
    class Probe : State
    {
        public int entered, exited;
        public Probe(string name) : base(name) { }
        public override void OnEnter() { entered++; }
        public override void OnExit() { exited++; }
    }

    [Fact]
    public void ChangesOnlyAlongAddedTransitions()
    {
        StateMachine fsm = new StateMachine();
        Probe loading = new Probe("loading"), login = new Probe("login"), main = new Probe("mainScene");
        fsm.AddTransition(loading, login);
        // mainScene is known to the machine but has no transition into it.
        fsm.AddState(main);
        fsm.EnterStateByName("loading");

        Assert.False(fsm.TryChangeState("mainScene"));
        Assert.Same(loading, fsm.GetCurrentState());
        Assert.Equal(0, loading.exited);

        Assert.True(fsm.TryChangeState("login"));
        Assert.Same(login, fsm.GetCurrentState());
        Assert.Equal(1, loading.exited);
        Assert.Equal(1, login.entered);
        // A transition goes one way only, so login cannot go back to loading.
        Assert.False(fsm.TryChangeState("loading"));
    }
}
