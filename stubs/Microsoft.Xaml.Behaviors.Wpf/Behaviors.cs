// Stand-in for Microsoft.Xaml.Behaviors.Wpf (namespace Microsoft.Xaml.Behaviors): the members WinGuiV5 calls,
// with the package's behaviour: Behavior<T> (attach/detach to one object), the Interaction.Behaviors and
// Interaction.Triggers attached collections, EventTrigger (fires its actions on a routed or CLR event) and CallMethodAction.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors.Core;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors.Core")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "b")]

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>Attaches to one object of the associated type; OnAttached/OnDetaching run around it.</summary>
    public abstract class Behavior : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedObject
        {
            get { ReadPreamble(); return associatedObject; }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        /// <summary>
        /// Unlike the package, Attach here does not check that the object is of the behavior's
        /// associated type, and it does not throw when the behavior is already attached to a
        /// different object; it moves the behavior onto the new object. Attaching again to the same
        /// object does nothing in both.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
                return;
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            WritePreamble();
            associatedObject = null;
            WritePostscript();
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>An action run by a trigger, with the trigger's associated object.</summary>
    public abstract class TriggerAction : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedObject => associatedObject;

        /// <summary>
        /// The package's TriggerAction has an IsEnabled property, and CallInvoke runs Invoke only
        /// while it is true; this stub has no such property and always invokes.
        /// </summary>
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        /// <summary>
        /// Unlike the package, attaching an action that is already attached to another object does
        /// not throw here.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
        }

        public void Detach()
        {
            WritePreamble();
            associatedObject = null;
            WritePostscript();
        }
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        private DependencyObject associatedObject;

        protected TriggerBase()
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected DependencyObject AssociatedObject => associatedObject;

        /// <summary>
        /// The package first raises the trigger's cancellable PreviewInvoke event and skips the
        /// actions when a handler cancels; this stub has no such event and runs every action.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        public void Attach(DependencyObject dependencyObject)
        {
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
            foreach (var action in Actions)
                action.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            foreach (var action in Actions)
                action.Detach();
            WritePreamble();
            associatedObject = null;
            WritePostscript();
        }
    }

    /// <summary>The triggers of one object; each added trigger is attached to that object.</summary>
    public class TriggerCollection : FreezableCollection<TriggerBase>
    {
        internal DependencyObject Owner { get; private set; }

        /// <summary>
        /// Clear raises a Reset change with no OldItems, so triggers removed by Clear stay attached
        /// in this stub, while the package detaches them on Reset.
        /// </summary>
        internal TriggerCollection()
        {
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (Owner == null)
                    return;
                if (e.OldItems != null)
                    foreach (TriggerBase trigger in e.OldItems)
                        trigger.Detach();
                if (e.NewItems != null)
                    foreach (TriggerBase trigger in e.NewItems)
                        trigger.Attach(Owner);
            };
        }

        internal void AttachTo(DependencyObject owner)
        {
            Owner = owner;
            foreach (var trigger in this)
                trigger.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    /// <summary>The behaviors of one object; each added behavior is attached to that object.</summary>
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal DependencyObject Owner { get; private set; }

        /// <summary>
        /// As with triggers, behaviors removed by Clear are not detached here, unlike the package.
        /// </summary>
        internal BehaviorCollection()
        {
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (Owner == null)
                    return;
                if (e.OldItems != null)
                    foreach (Behavior behavior in e.OldItems)
                        behavior.Detach();
                if (e.NewItems != null)
                    foreach (Behavior behavior in e.NewItems)
                        behavior.Attach(Owner);
            };
        }

        internal void AttachTo(DependencyObject owner)
        {
            Owner = owner;
            foreach (var behavior in this)
                behavior.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata());

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.AttachTo(obj);
            }
            return behaviors;
        }

        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata());

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.AttachTo(obj);
            }
            return triggers;
        }
    }

    /// <summary>Runs its actions when the named event of the associated object (or SourceObject) is raised.</summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnEventNameChanged));

        private object source;
        private Delegate handler;
        private EventInfo eventInfo;


        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.source != null)
            {
                var src = trigger.source;
                trigger.Unhook();
                trigger.Hook(src);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            Hook(AssociatedObject);
        }

        protected override void OnDetaching()
        {
            Unhook();
            base.OnDetaching();
        }

        /// <summary>
        /// The package resolves the event source from SourceObject or SourceName and falls back to
        /// the associated object; this stub has neither property and always listens on the
        /// associated object.
        /// </summary>
        private void Hook(object obj)
        {
            if (obj == null || string.IsNullOrEmpty(EventName))
                return;
            eventInfo = obj.GetType().GetEvent(EventName);
            if (eventInfo == null)
                throw new ArgumentException($"Cannot find an event named \"{EventName}\" on type \"{obj.GetType().Name}\".");
            var method = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            eventInfo.AddEventHandler(obj, handler);
            source = obj;
        }

        private void Unhook()
        {
            if (source != null && eventInfo != null && handler != null)
                eventInfo.RemoveEventHandler(source, handler);
            source = null;
            eventInfo = null;
            handler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }
}

namespace Microsoft.Xaml.Behaviors.Core
{
    /// <summary>Calls the public method MethodName on TargetObject (or the associated object): either
    /// with no parameters, or with (object sender, EventArgs-derived args) when the event args fit.</summary>
    public class CallMethodAction : TriggerAction
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(CallMethodAction));

        public static readonly DependencyProperty MethodNameProperty =
            DependencyProperty.Register("MethodName", typeof(string), typeof(CallMethodAction));

        public object TargetObject
        {
            get => GetValue(TargetObjectProperty);
            set => SetValue(TargetObjectProperty, value);
        }

        public string MethodName
        {
            get => (string)GetValue(MethodNameProperty);
            set => SetValue(MethodNameProperty, value);
        }

        protected override void Invoke(object parameter)
        {
            var target = TargetObject ?? AssociatedObject;
            if (target == null || string.IsNullOrEmpty(MethodName))
                return;

            foreach (var method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name != MethodName || method.ReturnType != typeof(void))
                    continue;
                var ps = method.GetParameters();
                if (ps.Length == 0)
                {
                    method.Invoke(target, null);
                    return;
                }
                if (ps.Length == 2 && ps[0].ParameterType == typeof(object) && parameter != null
                    && ps[1].ParameterType.IsInstanceOfType(parameter))
                {
                    method.Invoke(target, new[] { AssociatedObject, parameter });
                    return;
                }
            }
            throw new ArgumentException($"Could not find method named '{MethodName}' on object of type '{target.GetType().Name}' that matches the expected signature.");
        }

        protected override Freezable CreateInstanceCore() => new CallMethodAction();
    }
}
