/// <summary>
/// Routes message objects to subscribers, with one channel per message type. Each channel pairs a
/// nested void delegate type that takes that message, a public event of that delegate type, and a
/// Call_ method that passes the message to the event's handlers. Code outside the class can only
/// attach and detach handlers with += and -=, so the Call_ methods are the only way to raise any of
/// these events, and whatever code holds a message must call the matching one. The handler lists,
/// kept per instance and per channel, are the only state. No channel reads or changes another, and
/// no Call_ method returns a value.
/// </summary>
public sealed class NetworkEvent{
	/// <summary>
	/// A nested public delegate, so outside code names it NetworkEvent.__rs_error when it needs a
	/// variable of this type. Attaching a method group or lambda that takes an rs_error and returns
	/// nothing needs no explicit name. Because the return type is void, a handler cannot pass a
	/// result back through Call_rs_error; any reply has to travel some other way.
	/// </summary>
	public delegate void __rs_error(rs_error Protocol);
	/// <summary>
	/// A field-like event. Outside this class only += and -= compile, so external code can neither
	/// invoke it nor replace or clear the whole handler list. Its backing delegate is null until
	/// the first handler is attached and becomes null again once the last one is removed, which is
	/// the state the check below tests.
	/// </summary>
	public event __rs_error rs_error_event;
	/// <summary>
	/// Raises rs_error_event with one message. The argument is forwarded untouched and nothing here
	/// inspects it, so a null Protocol reaches every handler as null and each handler has to cope
	/// with that itself. With no subscribers the call does nothing, and the message is not stored
	/// or queued for handlers attached later.
	/// </summary>
	public void Call_rs_error( rs_error Protocol ){
		// Invoking a null delegate throws NullReferenceException. Without this check, a message
		// raised before anyone subscribed would throw in the caller instead of being dropped
		// quietly.
		if( rs_error_event != null ){
			// Runs every handler in the invocation list in the order they were added,
			// synchronously on the caller's thread, and only then returns. An exception from one
			// handler stops the rest: with A, B and C attached and B throwing, A has already run,
			// C is skipped, and the exception propagates out of Call_rs_error to its caller.
			rs_error_event( Protocol );
		}
	}

	public delegate void __rs_cue_load_old(rs_cue_load_old Protocol);
	/// <summary>
	/// This list is separate from rs_cue_load_event further down. Raising either event never raises
	/// the other, so a component that must react to both message kinds has to subscribe to each
	/// one.
	/// </summary>
	public event __rs_cue_load_old rs_cue_load_old_event;
	/// <summary>
	/// A handler attached twice with += sits twice in the list and runs twice per call. Subscribing
	/// H, then G, then H again makes one message produce three invocations in the order H, G, H. A
	/// single -= H removes only the last H added, which leaves H then G.
	/// </summary>
	public void Call_rs_cue_load_old( rs_cue_load_old Protocol ){
		if( rs_cue_load_old_event != null ){
			rs_cue_load_old_event( Protocol );
		}
	}

	public delegate void __rs_message_pack_load(rs_message_pack_load Protocol);
	public event __rs_message_pack_load rs_message_pack_load_event;
	/// <summary>
	/// Detaching needs a delegate equal to the one attached, meaning the same method on the same
	/// target object. Two lambdas written the same way are still distinct delegates, so -= with a
	/// freshly written lambda finds no match and does nothing, and the original handler keeps
	/// running on every Call_rs_message_pack_load.
	/// </summary>
	public void Call_rs_message_pack_load( rs_message_pack_load Protocol ){
		if( rs_message_pack_load_event != null ){
			rs_message_pack_load_event( Protocol );
		}
	}

	public delegate void __rs_cue_create(rs_cue_create Protocol);
	/// <summary>
	/// Handler lists belong to each NetworkEvent instance. A handler attached here on one instance
	/// is never reached by Call_rs_cue_create on another instance, so the code that raises messages
	/// and the code that listens must share the same object.
	/// </summary>
	public event __rs_cue_create rs_cue_create_event;
	public void Call_rs_cue_create( rs_cue_create Protocol ){
		if( rs_cue_create_event != null ){
			rs_cue_create_event( Protocol );
		}
	}

	public delegate void __rs_message_pack_create(rs_message_pack_create Protocol);
	/// <summary>
	/// Each delegate holds a reference to its handler's target object. A subscriber attached to
	/// rs_message_pack_create_event therefore stays reachable for as long as this NetworkEvent
	/// does, and a short-lived subscriber needs a matching -= or it keeps receiving calls after the
	/// rest of the program is done with it.
	/// </summary>
	public event __rs_message_pack_create rs_message_pack_create_event;
	public void Call_rs_message_pack_create( rs_message_pack_create Protocol ){
		if( rs_message_pack_create_event != null ){
			rs_message_pack_create_event( Protocol );
		}
	}

	public delegate void __rs_billiard_table_create(rs_billiard_table_create Protocol);
	public event __rs_billiard_table_create rs_billiard_table_create_event;
	public void Call_rs_billiard_table_create( rs_billiard_table_create Protocol ){
		if( rs_billiard_table_create_event != null ){
			// Handlers run one after another inside this call. A slow handler delays both the
			// caller of Call_rs_billiard_table_create and every handler attached after it, so work
			// that must not hold up the caller has to be moved off this path by the handler
			// itself.
			rs_billiard_table_create_event( Protocol );
		}
	}

	public delegate void __rs_piece_complete(rs_piece_complete Protocol);
	public event __rs_piece_complete rs_piece_complete_event;
	public void Call_rs_piece_complete( rs_piece_complete Protocol ){
		if( rs_piece_complete_event != null ){
			// A handler may call Call_rs_piece_complete or any other Call_ method on this instance
			// from inside its own body. That nested raise runs all of its handlers before the
			// outer handler resumes. Nothing here limits the nesting, so a handler that always
			// raises its own event again recurses until the stack runs out.
			rs_piece_complete_event( Protocol );
		}
	}

	public delegate void __rs_cue_update(rs_cue_update Protocol);
	public event __rs_cue_update rs_cue_update_event;
	public void Call_rs_cue_update( rs_cue_update Protocol ){
		if( rs_cue_update_event != null ){
			// Delegates are immutable. A handler that attaches or detaches handlers while this
			// invocation is running replaces the stored delegate but does not change the list
			// already being walked, so the change applies from the next Call_rs_cue_update. For
			// example, if handler A removes handler B during a raise, B still runs this time and
			// is skipped on the next raise.
			rs_cue_update_event( Protocol );
		}
	}

	public delegate void __rs_piece_update(rs_piece_update Protocol);
	public event __rs_piece_update rs_piece_update_event;
	/// <summary>
	/// No order is imposed between channels. Call_rs_piece_update may be called before, after or
	/// without any load or create call, and it raises only this event. Any expected sequence, such
	/// as load first and update later, exists only in the code that calls these methods.
	/// </summary>
	public void Call_rs_piece_update( rs_piece_update Protocol ){
		if( rs_piece_update_event != null ){
			rs_piece_update_event( Protocol );
		}
	}

	public delegate void __rs_material_update(rs_material_update Protocol);
	public event __rs_material_update rs_material_update_event;
	public void Call_rs_material_update( rs_material_update Protocol ){
		if( rs_material_update_event != null ){
			// Every handler in the list receives the same argument, one after another. If the
			// message type is a class, a handler that changes its fields changes what later
			// handlers on this event read, so handlers that must see the message as received
			// should not modify it.
			rs_material_update_event( Protocol );
		}
	}

	public delegate void __rs_billiard_table_load(rs_billiard_table_load Protocol);
	/// <summary>
	/// This list is independent of rs_billiard_table_create_event and
	/// rs_billiard_table_change_event. Each of the three has its own handler list and its own Call_
	/// method, so code that wants all three message kinds must attach three separate handlers.
	/// </summary>
	public event __rs_billiard_table_load rs_billiard_table_load_event;
	public void Call_rs_billiard_table_load( rs_billiard_table_load Protocol ){
		if( rs_billiard_table_load_event != null ){
			rs_billiard_table_load_event( Protocol );
		}
	}

	public delegate void __rs_piece_load(rs_piece_load Protocol);
	public event __rs_piece_load rs_piece_load_event;
	public void Call_rs_piece_load( rs_piece_load Protocol ){
		if( rs_piece_load_event != null ){
			rs_piece_load_event( Protocol );
		}
	}

	/// <summary>
	/// The same shape as rs_piece_load above, with its own list. The two are told apart only by
	/// their message types, so a handler written for one cannot be attached to the other unless the
	/// compiler accepts its parameter type as one of these message types.
	/// </summary>
	public delegate void __rs_material_load(rs_material_load Protocol);
	public event __rs_material_load rs_material_load_event;
	public void Call_rs_material_load( rs_material_load Protocol ){
		if( rs_material_load_event != null ){
			rs_material_load_event( Protocol );
		}
	}

	/// <summary>
	/// Most channels in this class follow one naming pattern. The delegate type is the message type
	/// name with a leading double underscore, and the event adds _event. Several channels near the
	/// end break the pattern, and subscribers must use those names exactly as they are spelled.
	/// </summary>
	public delegate void __rs_cue_deconstruct(rs_cue_deconstruct Protocol);
	public event __rs_cue_deconstruct rs_cue_deconstruct_event;
	public void Call_rs_cue_deconstruct( rs_cue_deconstruct Protocol ){
		if( rs_cue_deconstruct_event != null ){
			rs_cue_deconstruct_event( Protocol );
		}
	}

	public delegate void __rs_cue_enhance(rs_cue_enhance Protocol);
	public event __rs_cue_enhance rs_cue_enhance_event;
	public void Call_rs_cue_enhance( rs_cue_enhance Protocol ){
		if( rs_cue_enhance_event != null ){
			rs_cue_enhance_event( Protocol );
		}
	}

	public delegate void __rs_cue_advstat_enhance(rs_cue_advstat_enhance Protocol);
	/// <summary>
	/// This event is distinct from rs_cue_advstat_enhance_auto_event further down. Raising the
	/// plain form never reaches handlers attached to the _auto form, or the reverse, so a handler
	/// meant for both must be attached to both lists.
	/// </summary>
	public event __rs_cue_advstat_enhance rs_cue_advstat_enhance_event;
	public void Call_rs_cue_advstat_enhance( rs_cue_advstat_enhance Protocol ){
		if( rs_cue_advstat_enhance_event != null ){
			rs_cue_advstat_enhance_event( Protocol );
		}
	}

	public delegate void __rs_cue_upgrade(rs_cue_upgrade Protocol);
	public event __rs_cue_upgrade rs_cue_upgrade_event;
	/// <summary>
	/// Call_rs_cue_upgrade, like every Call_ method here, is an ordinary public instance method. It
	/// takes no lock and keeps no record of what it raised, so two raises of the same event from
	/// two threads run their handlers at the same time on each thread.
	/// </summary>
	public void Call_rs_cue_upgrade( rs_cue_upgrade Protocol ){
		if( rs_cue_upgrade_event != null ){
			rs_cue_upgrade_event( Protocol );
		}
	}

	public delegate void __rs_material_create(rs_material_create Protocol);
	public event __rs_material_create rs_material_create_event;
	public void Call_rs_material_create( rs_material_create Protocol ){
		if( rs_material_create_event != null ){
			rs_material_create_event( Protocol );
		}
	}

	public delegate void __rs_piece_create(rs_piece_create Protocol);
	public event __rs_piece_create rs_piece_create_event;
	public void Call_rs_piece_create( rs_piece_create Protocol ){
		if( rs_piece_create_event != null ){
			rs_piece_create_event( Protocol );
		}
	}

	public delegate void __rs_user_update(rs_user_update Protocol);
	/// <summary>
	/// This list is separate from rs_pvp_user_update_event. A handler attached here does not see
	/// messages raised through Call_rs_pvp_user_update, even though both names mention a user
	/// update.
	/// </summary>
	public event __rs_user_update rs_user_update_event;
	public void Call_rs_user_update( rs_user_update Protocol ){
		if( rs_user_update_event != null ){
			rs_user_update_event( Protocol );
		}
	}

	public delegate void __rs_alive(rs_alive Protocol);
	public event __rs_alive rs_alive_event;
	/// <summary>
	/// Like every channel here, this one records nothing about when it was last raised. Code that
	/// needs to notice that these messages have stopped arriving must keep its own timestamp inside
	/// a handler and check it elsewhere.
	/// </summary>
	public void Call_rs_alive( rs_alive Protocol ){
		if( rs_alive_event != null ){
			rs_alive_event( Protocol );
		}
	}

	public delegate void __rs_level_up(rs_level_up Protocol);
	public event __rs_level_up rs_level_up_event;
	public void Call_rs_level_up( rs_level_up Protocol ){
		if( rs_level_up_event != null ){
			rs_level_up_event( Protocol );
		}
	}

	public delegate void __rs_cue_destroy(rs_cue_destroy Protocol);
	public event __rs_cue_destroy rs_cue_destroy_event;
	public void Call_rs_cue_destroy( rs_cue_destroy Protocol ){
		if( rs_cue_destroy_event != null ){
			rs_cue_destroy_event( Protocol );
		}
	}

	public delegate void __rs_set_event(rs_set_event Protocol);
	/// <summary>
	/// The event name ends in _event_event because the message type rs_set_event already ends in
	/// _event and the usual suffix is added on top. The Call_ method keeps only the message type's
	/// name, so subscribers attach to rs_set_event_event and callers use Call_rs_set_event.
	/// </summary>
	public event __rs_set_event rs_set_event_event;
	public void Call_rs_set_event( rs_set_event Protocol ){
		if( rs_set_event_event != null ){
			rs_set_event_event( Protocol );
		}
	}

	public delegate void __rs_cue_advstat_enhance_auto(rs_cue_advstat_enhance_auto Protocol);
	public event __rs_cue_advstat_enhance_auto rs_cue_advstat_enhance_auto_event;
	/// <summary>
	/// With no handler attached this does nothing, and the message is not held for later. A handler
	/// attached after this call has returned will not see that message, so subscribers must be in
	/// place before the code that calls Call_rs_cue_advstat_enhance_auto runs.
	/// </summary>
	public void Call_rs_cue_advstat_enhance_auto( rs_cue_advstat_enhance_auto Protocol ){
		if( rs_cue_advstat_enhance_auto_event != null ){
			rs_cue_advstat_enhance_auto_event( Protocol );
		}
	}

	public delegate void __rs_char_load_old(rs_char_load_old Protocol);
	public event __rs_char_load_old rs_char_load_old_event;
	/// <summary>
	/// This list is separate from rs_char_load_event further down. The two have different message
	/// types and different handler lists, and neither Call_ method forwards to the other.
	/// </summary>
	public void Call_rs_char_load_old( rs_char_load_old Protocol ){
		if( rs_char_load_old_event != null ){
			rs_char_load_old_event( Protocol );
		}
	}

	public delegate void __rs_char_create(rs_char_create Protocol);
	public event __rs_char_create rs_char_create_event;
	public void Call_rs_char_create( rs_char_create Protocol ){
		if( rs_char_create_event != null ){
			rs_char_create_event( Protocol );
		}
	}

	public delegate void __rs_char_deconstruct(rs_char_deconstruct Protocol);
	public event __rs_char_deconstruct rs_char_deconstruct_event;
	public void Call_rs_char_deconstruct( rs_char_deconstruct Protocol ){
		if( rs_char_deconstruct_event != null ){
			rs_char_deconstruct_event( Protocol );
		}
	}

	public delegate void __rs_char_enhance(rs_char_enhance Protocol);
	public event __rs_char_enhance rs_char_enhance_event;
	/// <summary>
	/// Call_rs_char_enhance hands the message only to handlers on rs_char_enhance_event. It does
	/// not raise rs_char_upgrade_event, rs_char_equip_event or any other char channel, even when a
	/// handler for one of them would be interested.
	/// </summary>
	public void Call_rs_char_enhance( rs_char_enhance Protocol ){
		if( rs_char_enhance_event != null ){
			rs_char_enhance_event( Protocol );
		}
	}

	public delegate void __rs_char_upgrade(rs_char_upgrade Protocol);
	public event __rs_char_upgrade rs_char_upgrade_event;
	public void Call_rs_char_upgrade( rs_char_upgrade Protocol ){
		if( rs_char_upgrade_event != null ){
			rs_char_upgrade_event( Protocol );
		}
	}

	public delegate void __rs_char_destroy(rs_char_destroy Protocol);
	public event __rs_char_destroy rs_char_destroy_event;
	public void Call_rs_char_destroy( rs_char_destroy Protocol ){
		if( rs_char_destroy_event != null ){
			rs_char_destroy_event( Protocol );
		}
	}

	public delegate void __rs_char_equip(rs_char_equip Protocol);
	/// <summary>
	/// Attaching and detaching with += and -= are the only operations available outside this class.
	/// No member here reports the number of handlers or lists them, so code that needs to know
	/// whether rs_char_equip_event has subscribers has to track that itself.
	/// </summary>
	public event __rs_char_equip rs_char_equip_event;
	public void Call_rs_char_equip( rs_char_equip Protocol ){
		if( rs_char_equip_event != null ){
			rs_char_equip_event( Protocol );
		}
	}

	public delegate void __rs_equip_info(rs_equip_info Protocol);
	public event __rs_equip_info rs_equip_info_event;
	public void Call_rs_equip_info( rs_equip_info Protocol ){
		if( rs_equip_info_event != null ){
			rs_equip_info_event( Protocol );
		}
	}

	public delegate void __rs_char_skill_use_count(rs_char_skill_use_count Protocol);
	public event __rs_char_skill_use_count rs_char_skill_use_count_event;
	public void Call_rs_char_skill_use_count( rs_char_skill_use_count Protocol ){
		if( rs_char_skill_use_count_event != null ){
			rs_char_skill_use_count_event( Protocol );
		}
	}

	public delegate void __rs_char_exchange_equip(rs_char_exchange_equip Protocol);
	public event __rs_char_exchange_equip rs_char_exchange_equip_event;
	/// <summary>
	/// The argument passes straight from the caller to the handlers. This class neither copies nor
	/// validates it, so any check on the contents of an rs_char_exchange_equip message belongs in
	/// the handler or in the code that builds the message.
	/// </summary>
	public void Call_rs_char_exchange_equip( rs_char_exchange_equip Protocol ){
		if( rs_char_exchange_equip_event != null ){
			rs_char_exchange_equip_event( Protocol );
		}
	}

	public delegate void __rs_cue_load(rs_cue_load Protocol);
	public event __rs_cue_load rs_cue_load_event;
	/// <summary>
	/// rs_cue_load_event and rs_cue_load_end_event are separate lists. This class does not count or
	/// group rs_cue_load messages and does not require Call_rs_cue_load_end to follow them. A
	/// subscriber that collects items until an end message arrives must keep that buffer itself and
	/// clear it in its own end handler.
	/// </summary>
	public void Call_rs_cue_load( rs_cue_load Protocol ){
		if( rs_cue_load_event != null ){
			rs_cue_load_event( Protocol );
		}
	}

	public delegate void __rs_cue_load_end(rs_cue_load_end Protocol);
	public event __rs_cue_load_end rs_cue_load_end_event;
	public void Call_rs_cue_load_end( rs_cue_load_end Protocol ){
		if( rs_cue_load_end_event != null ){
			rs_cue_load_end_event( Protocol );
		}
	}

	public delegate void __rs_char_load(rs_char_load Protocol);
	public event __rs_char_load rs_char_load_event;
	public void Call_rs_char_load( rs_char_load Protocol ){
		if( rs_char_load_event != null ){
			rs_char_load_event( Protocol );
		}
	}

	public delegate void __rs_char_load_end(rs_char_load_end Protocol);
	public event __rs_char_load_end rs_char_load_end_event;
	/// <summary>
	/// If only rs_char_load_end_event has subscribers, Call_rs_char_load still runs its null check
	/// and returns with nothing invoked. The end message alone does not replay the items raised
	/// before it, because nothing here stored them.
	/// </summary>
	public void Call_rs_char_load_end( rs_char_load_end Protocol ){
		if( rs_char_load_end_event != null ){
			rs_char_load_end_event( Protocol );
		}
	}

	public delegate void __rs_cue_transcend(rs_cue_transcend Protocol);
	public event __rs_cue_transcend rs_cue_transcend_event;
	/// <summary>
	/// This event is independent of rs_char_transcend near the end of the class. The two names also
	/// follow different patterns, rs_cue_transcend_event here and no suffix there, so the name used
	/// with += must match each declaration exactly.
	/// </summary>
	public void Call_rs_cue_transcend( rs_cue_transcend Protocol ){
		if( rs_cue_transcend_event != null ){
			rs_cue_transcend_event( Protocol );
		}
	}

	public delegate void __rs_update_timer(rs_update_timer Protocol);
	public event __rs_update_timer rs_update_timer_event;
	public void Call_rs_update_timer( rs_update_timer Protocol ){
		if( rs_update_timer_event != null ){
			rs_update_timer_event( Protocol );
		}
	}

	public delegate void __rs_friend_list(rs_friend_list Protocol);
	public event __rs_friend_list rs_friend_list_event;
	/// <summary>
	/// For example, if a caller makes three calls to Call_rs_friend_list and then one to
	/// Call_rs_friend_list_end, a subscriber on both lists sees three calls and then one. A
	/// subscriber attached after the second call sees only the third item and the end, because
	/// earlier raises are not replayed.
	/// </summary>
	public void Call_rs_friend_list( rs_friend_list Protocol ){
		if( rs_friend_list_event != null ){
			rs_friend_list_event( Protocol );
		}
	}

	public delegate void __rs_friend_list_end(rs_friend_list_end Protocol);
	public event __rs_friend_list_end rs_friend_list_end_event;
	public void Call_rs_friend_list_end( rs_friend_list_end Protocol ){
		if( rs_friend_list_end_event != null ){
			rs_friend_list_end_event( Protocol );
		}
	}

	public delegate void __rs_invite_friend_serial(rs_invite_friend_serial Protocol);
	public event __rs_invite_friend_serial rs_invite_friend_serial_event;
	/// <summary>
	/// This channel and rs_invite_friend_nickname_event below are separate channels with their own
	/// message types. The Call_ method chosen decides which handlers run, and nothing here converts
	/// a message from one form to the other.
	/// </summary>
	public void Call_rs_invite_friend_serial( rs_invite_friend_serial Protocol ){
		if( rs_invite_friend_serial_event != null ){
			rs_invite_friend_serial_event( Protocol );
		}
	}

	public delegate void __rs_friend_invited(rs_friend_invited Protocol);
	public event __rs_friend_invited rs_friend_invited_event;
	public void Call_rs_friend_invited( rs_friend_invited Protocol ){
		if( rs_friend_invited_event != null ){
			rs_friend_invited_event( Protocol );
		}
	}

	public delegate void __rs_remove_friend(rs_remove_friend Protocol);
	public event __rs_remove_friend rs_remove_friend_event;
	public void Call_rs_remove_friend( rs_remove_friend Protocol ){
		if( rs_remove_friend_event != null ){
			rs_remove_friend_event( Protocol );
		}
	}

	public delegate void __rs_invite_friend_nickname(rs_invite_friend_nickname Protocol);
	public event __rs_invite_friend_nickname rs_invite_friend_nickname_event;
	public void Call_rs_invite_friend_nickname( rs_invite_friend_nickname Protocol ){
		if( rs_invite_friend_nickname_event != null ){
			rs_invite_friend_nickname_event( Protocol );
		}
	}

	public delegate void __rs_dashboard_info(rs_dashboard_info Protocol);
	public event __rs_dashboard_info rs_dashboard_info_event;
	/// <summary>
	/// Handlers attached to rs_dashboard_info_event run only for this message type. This class
	/// holds no copy of the last dashboard message, so a view created later must wait for the next
	/// Call_rs_dashboard_info or obtain the data some other way.
	/// </summary>
	public void Call_rs_dashboard_info( rs_dashboard_info Protocol ){
		if( rs_dashboard_info_event != null ){
			rs_dashboard_info_event( Protocol );
		}
	}

	public delegate void __rs_post_count(rs_post_count Protocol);
	public event __rs_post_count rs_post_count_event;
	public void Call_rs_post_count( rs_post_count Protocol ){
		if( rs_post_count_event != null ){
			rs_post_count_event( Protocol );
		}
	}

	public delegate void __rs_post_list(rs_post_list Protocol);
	public event __rs_post_list rs_post_list_event;
	/// <summary>
	/// This item channel and rs_post_list_end_event below work like the other list and end pairs.
	/// Their handler lists do not interact, and the order in which a subscriber receives items and
	/// the end message is exactly the order of the Call_ calls.
	/// </summary>
	public void Call_rs_post_list( rs_post_list Protocol ){
		if( rs_post_list_event != null ){
			rs_post_list_event( Protocol );
		}
	}

	public delegate void __rs_post_list_end(rs_post_list_end Protocol);
	public event __rs_post_list_end rs_post_list_end_event;
	public void Call_rs_post_list_end( rs_post_list_end Protocol ){
		if( rs_post_list_end_event != null ){
			rs_post_list_end_event( Protocol );
		}
	}

	public delegate void __rs_read_post(rs_read_post Protocol);
	public event __rs_read_post rs_read_post_event;
	/// <summary>
	/// rs_read_post_event and rs_read_post_list_event below are distinct events. A handler attached
	/// to one runs only when its own Call_ method is used, whatever the two messages contain.
	/// </summary>
	public void Call_rs_read_post( rs_read_post Protocol ){
		if( rs_read_post_event != null ){
			rs_read_post_event( Protocol );
		}
	}

	public delegate void __rs_read_post_list(rs_read_post_list Protocol);
	public event __rs_read_post_list rs_read_post_list_event;
	public void Call_rs_read_post_list( rs_read_post_list Protocol ){
		if( rs_read_post_list_event != null ){
			rs_read_post_list_event( Protocol );
		}
	}

	public delegate void __rs_new_post(rs_new_post Protocol);
	public event __rs_new_post rs_new_post_event;
	public void Call_rs_new_post( rs_new_post Protocol ){
		if( rs_new_post_event != null ){
			rs_new_post_event( Protocol );
		}
	}

	public delegate void __rs_send_chat(rs_send_chat Protocol);
	public event __rs_send_chat rs_send_chat_event;
	/// <summary>
	/// This event is separate from rs_guild_chat_event and rs_pvp_send_message_event. Each of the
	/// three has its own list, so a chat view that shows all of them must attach to each event and
	/// tell them apart by the handler that was called.
	/// </summary>
	public void Call_rs_send_chat( rs_send_chat Protocol ){
		if( rs_send_chat_event != null ){
			rs_send_chat_event( Protocol );
		}
	}

	public delegate void __rs_check_nickname(rs_check_nickname Protocol);
	public event __rs_check_nickname rs_check_nickname_event;
	public void Call_rs_check_nickname( rs_check_nickname Protocol ){
		if( rs_check_nickname_event != null ){
			rs_check_nickname_event( Protocol );
		}
	}

	public delegate void __rs_create_nickname(rs_create_nickname Protocol);
	public event __rs_create_nickname rs_create_nickname_event;
	/// <summary>
	/// If a handler throws while Call_rs_create_nickname is running, the exception reaches the code
	/// that called this method and handlers after it in the list are skipped. A handler that must
	/// not interrupt the others needs to catch its own exceptions.
	/// </summary>
	public void Call_rs_create_nickname( rs_create_nickname Protocol ){
		if( rs_create_nickname_event != null ){
			rs_create_nickname_event( Protocol );
		}
	}

	public delegate void __rs_set_location(rs_set_location Protocol);
	public event __rs_set_location rs_set_location_event;
	public void Call_rs_set_location( rs_set_location Protocol ){
		if( rs_set_location_event != null ){
			rs_set_location_event( Protocol );
		}
	}

	public delegate void __rs_kakao_friend_list(rs_kakao_friend_list Protocol);
	public event __rs_kakao_friend_list rs_kakao_friend_list_event;
	/// <summary>
	/// Another list and end pair, independent of the rs_friend_list pair above. A subscriber to one
	/// pair receives nothing that is raised on the other.
	/// </summary>
	public void Call_rs_kakao_friend_list( rs_kakao_friend_list Protocol ){
		if( rs_kakao_friend_list_event != null ){
			rs_kakao_friend_list_event( Protocol );
		}
	}

	public delegate void __rs_kakao_friend_list_end(rs_kakao_friend_list_end Protocol);
	public event __rs_kakao_friend_list_end rs_kakao_friend_list_end_event;
	public void Call_rs_kakao_friend_list_end( rs_kakao_friend_list_end Protocol ){
		if( rs_kakao_friend_list_end_event != null ){
			rs_kakao_friend_list_end_event( Protocol );
		}
	}

	public delegate void __rs_check_attendance(rs_check_attendance Protocol);
	public event __rs_check_attendance rs_check_attendance_event;
	public void Call_rs_check_attendance( rs_check_attendance Protocol ){
		if( rs_check_attendance_event != null ){
			rs_check_attendance_event( Protocol );
		}
	}

	public delegate void __rs_register_attendance(rs_register_attendance Protocol);
	public event __rs_register_attendance rs_register_attendance_event;
	/// <summary>
	/// No state links rs_check_attendance_event and rs_register_attendance_event. Calling
	/// Call_rs_register_attendance does not require Call_rs_check_attendance to have been called
	/// first, and neither method remembers the other's message.
	/// </summary>
	public void Call_rs_register_attendance( rs_register_attendance Protocol ){
		if( rs_register_attendance_event != null ){
			rs_register_attendance_event( Protocol );
		}
	}

	public delegate void __rs_invite_kakao_friend(rs_invite_kakao_friend Protocol);
	public event __rs_invite_kakao_friend rs_invite_kakao_friend_event;
	public void Call_rs_invite_kakao_friend( rs_invite_kakao_friend Protocol ){
		if( rs_invite_kakao_friend_event != null ){
			rs_invite_kakao_friend_event( Protocol );
		}
	}

	public delegate void __rs_cue_change(rs_cue_change Protocol);
	public event __rs_cue_change rs_cue_change_event;
	public void Call_rs_cue_change( rs_cue_change Protocol ){
		if( rs_cue_change_event != null ){
			rs_cue_change_event( Protocol );
		}
	}

	public delegate void __rs_user_info_old(rs_user_info_old Protocol);
	public event __rs_user_info_old rs_user_info_old_event;
	/// <summary>
	/// This list is separate from rs_user_info_event further down. Because the message types
	/// differ, the compiler rejects attaching a handler typed for one message to the other event,
	/// unless the handler's parameter type accepts both.
	/// </summary>
	public void Call_rs_user_info_old( rs_user_info_old Protocol ){
		if( rs_user_info_old_event != null ){
			rs_user_info_old_event( Protocol );
		}
	}

	public delegate void __rs_my_league_status(rs_my_league_status Protocol);
	public event __rs_my_league_status rs_my_league_status_event;
	public void Call_rs_my_league_status( rs_my_league_status Protocol ){
		if( rs_my_league_status_event != null ){
			rs_my_league_status_event( Protocol );
		}
	}

	public delegate void __rs_confirm_daily_rank_reward(rs_confirm_daily_rank_reward Protocol);
	public event __rs_confirm_daily_rank_reward rs_confirm_daily_rank_reward_event;
	/// <summary>
	/// As with every channel here, a handler that is itself removed while this raise is running
	/// still runs for the current message. The list being invoked was fixed when the invocation
	/// began.
	/// </summary>
	public void Call_rs_confirm_daily_rank_reward( rs_confirm_daily_rank_reward Protocol ){
		if( rs_confirm_daily_rank_reward_event != null ){
			rs_confirm_daily_rank_reward_event( Protocol );
		}
	}

	public delegate void __rs_billiard_table_change(rs_billiard_table_change Protocol);
	public event __rs_billiard_table_change rs_billiard_table_change_event;
	/// <summary>
	/// This event and rs_billiard_table_load_event both carry billiard table messages, but they are
	/// raised by different Call_ methods. A handler on only one of them misses every message raised
	/// on the other.
	/// </summary>
	public void Call_rs_billiard_table_change( rs_billiard_table_change Protocol ){
		if( rs_billiard_table_change_event != null ){
			rs_billiard_table_change_event( Protocol );
		}
	}

	public delegate void __rs_facebook_friend_list(rs_facebook_friend_list Protocol);
	public event __rs_facebook_friend_list rs_facebook_friend_list_event;
	public void Call_rs_facebook_friend_list( rs_facebook_friend_list Protocol ){
		if( rs_facebook_friend_list_event != null ){
			rs_facebook_friend_list_event( Protocol );
		}
	}

	public delegate void __rs_facebook_friend_list_end(rs_facebook_friend_list_end Protocol);
	public event __rs_facebook_friend_list_end rs_facebook_friend_list_end_event;
	/// <summary>
	/// Handlers on this end event see only the end message. Whatever items came before on
	/// rs_facebook_friend_list_event went to that list's handlers, and this class does not pass
	/// them on here.
	/// </summary>
	public void Call_rs_facebook_friend_list_end( rs_facebook_friend_list_end Protocol ){
		if( rs_facebook_friend_list_end_event != null ){
			rs_facebook_friend_list_end_event( Protocol );
		}
	}

	public delegate void __rs_invite_facebook_friend(rs_invite_facebook_friend Protocol);
	public event __rs_invite_facebook_friend rs_invite_facebook_friend_event;
	public void Call_rs_invite_facebook_friend( rs_invite_facebook_friend Protocol ){
		if( rs_invite_facebook_friend_event != null ){
			rs_invite_facebook_friend_event( Protocol );
		}
	}

	public delegate void __rs_guild_chat_list(rs_guild_chat_list Protocol);
	public event __rs_guild_chat_list rs_guild_chat_list_event;
	public void Call_rs_guild_chat_list( rs_guild_chat_list Protocol ){
		if( rs_guild_chat_list_event != null ){
			rs_guild_chat_list_event( Protocol );
		}
	}

	public delegate void __rs_guild_chat_list_end(rs_guild_chat_list_end Protocol);
	public event __rs_guild_chat_list_end rs_guild_chat_list_end_event;
	/// <summary>
	/// Same list and end contract as the other pairs. Call_rs_guild_chat_list_end may be raised
	/// with no preceding Call_rs_guild_chat_list, and handlers receive it regardless.
	/// </summary>
	public void Call_rs_guild_chat_list_end( rs_guild_chat_list_end Protocol ){
		if( rs_guild_chat_list_end_event != null ){
			rs_guild_chat_list_end_event( Protocol );
		}
	}

	public delegate void __rs_user_info(rs_user_info Protocol);
	public event __rs_user_info rs_user_info_event;
	public void Call_rs_user_info( rs_user_info Protocol ){
		if( rs_user_info_event != null ){
			rs_user_info_event( Protocol );
		}
	}

	public delegate void __rs_rb_mystatus(rs_rb_mystatus Protocol);
	public event __rs_rb_mystatus rs_rb_mystatus_event;
	/// <summary>
	/// The rb channels from here down to rs_rb_confirm_weekresult are four separate events. Reading
	/// a week result through rs_rb_weekresult_event and confirming it through
	/// rs_rb_confirm_weekresult_event are linked only by the code that calls their Call_ methods.
	/// </summary>
	public void Call_rs_rb_mystatus( rs_rb_mystatus Protocol ){
		if( rs_rb_mystatus_event != null ){
			rs_rb_mystatus_event( Protocol );
		}
	}

	public delegate void __rs_rb_ranklist(rs_rb_ranklist Protocol);
	public event __rs_rb_ranklist rs_rb_ranklist_event;
	public void Call_rs_rb_ranklist( rs_rb_ranklist Protocol ){
		if( rs_rb_ranklist_event != null ){
			rs_rb_ranklist_event( Protocol );
		}
	}

	public delegate void __rs_send_teasemsg(rs_send_teasemsg Protocol);
	public event __rs_send_teasemsg rs_send_teasemsg_event;
	public void Call_rs_send_teasemsg( rs_send_teasemsg Protocol ){
		if( rs_send_teasemsg_event != null ){
			rs_send_teasemsg_event( Protocol );
		}
	}

	public delegate void __rs_rb_weekresult(rs_rb_weekresult Protocol);
	public event __rs_rb_weekresult rs_rb_weekresult_event;
	public void Call_rs_rb_weekresult( rs_rb_weekresult Protocol ){
		if( rs_rb_weekresult_event != null ){
			rs_rb_weekresult_event( Protocol );
		}
	}

	public delegate void __rs_rb_confirm_weekresult(rs_rb_confirm_weekresult Protocol);
	public event __rs_rb_confirm_weekresult rs_rb_confirm_weekresult_event;
	public void Call_rs_rb_confirm_weekresult( rs_rb_confirm_weekresult Protocol ){
		if( rs_rb_confirm_weekresult_event != null ){
			rs_rb_confirm_weekresult_event( Protocol );
		}
	}

	public delegate void __rs_champ_weekresult(rs_champ_weekresult Protocol);
	public event __rs_champ_weekresult rs_champ_weekresult_event;
	/// <summary>
	/// This event is separate from rs_rb_weekresult_event. The two differ only in their message
	/// types and handler lists, so a screen that reports both kinds of week result has to attach to
	/// both.
	/// </summary>
	public void Call_rs_champ_weekresult( rs_champ_weekresult Protocol ){
		if( rs_champ_weekresult_event != null ){
			rs_champ_weekresult_event( Protocol );
		}
	}

	public delegate void __rs_champ_ranklist(rs_champ_ranklist Protocol);
	public event __rs_champ_ranklist rs_champ_ranklist_event;
	public void Call_rs_champ_ranklist( rs_champ_ranklist Protocol ){
		if( rs_champ_ranklist_event != null ){
			rs_champ_ranklist_event( Protocol );
		}
	}

	public delegate void __rs_champ_confirm_weekresult(rs_champ_confirm_weekresult Protocol);
	public event __rs_champ_confirm_weekresult rs_champ_confirm_weekresult_event;
	public void Call_rs_champ_confirm_weekresult( rs_champ_confirm_weekresult Protocol ){
		if( rs_champ_confirm_weekresult_event != null ){
			rs_champ_confirm_weekresult_event( Protocol );
		}
	}

	public delegate void __rs_guildlist(rs_guildlist Protocol);
	public event __rs_guildlist rs_guildlist_event;
	public void Call_rs_guildlist( rs_guildlist Protocol ){
		if( rs_guildlist_event != null ){
			rs_guildlist_event( Protocol );
		}
	}

	public delegate void __rs_create_guild(rs_create_guild Protocol);
	public event __rs_create_guild rs_create_guild_event;
	/// <summary>
	/// Call_rs_create_guild raises only rs_create_guild_event. It does not also raise
	/// rs_join_guild_event, rs_guild_info_event or any other guild channel, so subscribers waiting
	/// on those see nothing from this call.
	/// </summary>
	public void Call_rs_create_guild( rs_create_guild Protocol ){
		if( rs_create_guild_event != null ){
			rs_create_guild_event( Protocol );
		}
	}

	public delegate void __rs_join_guild(rs_join_guild Protocol);
	public event __rs_join_guild rs_join_guild_event;
	public void Call_rs_join_guild( rs_join_guild Protocol ){
		if( rs_join_guild_event != null ){
			rs_join_guild_event( Protocol );
		}
	}

	public delegate void __rs_leave_guild(rs_leave_guild Protocol);
	public event __rs_leave_guild rs_leave_guild_event;
	public void Call_rs_leave_guild( rs_leave_guild Protocol ){
		if( rs_leave_guild_event != null ){
			rs_leave_guild_event( Protocol );
		}
	}

	public delegate void __rs_guild_chat(rs_guild_chat Protocol);
	public event __rs_guild_chat rs_guild_chat_event;
	public void Call_rs_guild_chat( rs_guild_chat Protocol ){
		if( rs_guild_chat_event != null ){
			rs_guild_chat_event( Protocol );
		}
	}

	public delegate void __rs_guild_invite(rs_guild_invite Protocol);
	public event __rs_guild_invite rs_guild_invite_event;
	/// <summary>
	/// This event and rs_user_guild_invited_event below are separate events. Raising
	/// rs_guild_invite does not reach handlers waiting on rs_user_guild_invited.
	/// </summary>
	public void Call_rs_guild_invite( rs_guild_invite Protocol ){
		if( rs_guild_invite_event != null ){
			rs_guild_invite_event( Protocol );
		}
	}

	public delegate void __rs_user_guild_invited(rs_user_guild_invited Protocol);
	public event __rs_user_guild_invited rs_user_guild_invited_event;
	public void Call_rs_user_guild_invited( rs_user_guild_invited Protocol ){
		if( rs_user_guild_invited_event != null ){
			rs_user_guild_invited_event( Protocol );
		}
	}

	public delegate void __rs_guild_members(rs_guild_members Protocol);
	public event __rs_guild_members rs_guild_members_event;
	/// <summary>
	/// This event is distinct from the rs_guild_member_list and rs_guild_member_list_end pair
	/// further down. The names are close, but a handler attached here never runs for
	/// Call_rs_guild_member_list.
	/// </summary>
	public void Call_rs_guild_members( rs_guild_members Protocol ){
		if( rs_guild_members_event != null ){
			rs_guild_members_event( Protocol );
		}
	}

	public delegate void __rs_guild_info(rs_guild_info Protocol);
	public event __rs_guild_info rs_guild_info_event;
	public void Call_rs_guild_info( rs_guild_info Protocol ){
		if( rs_guild_info_event != null ){
			rs_guild_info_event( Protocol );
		}
	}

	public delegate void __rs_guild_login_member_list(rs_guild_login_member_list Protocol);
	public event __rs_guild_login_member_list rs_guild_login_member_list_event;
	public void Call_rs_guild_login_member_list( rs_guild_login_member_list Protocol ){
		if( rs_guild_login_member_list_event != null ){
			rs_guild_login_member_list_event( Protocol );
		}
	}

	public delegate void __rs_guild_change_info(rs_guild_change_info Protocol);
	public event __rs_guild_change_info rs_guild_change_info_event;
	public void Call_rs_guild_change_info( rs_guild_change_info Protocol ){
		if( rs_guild_change_info_event != null ){
			rs_guild_change_info_event( Protocol );
		}
	}

	public delegate void __rs_guild_search_name(rs_guild_search_name Protocol);
	public event __rs_guild_search_name rs_guild_search_name_event;
	/// <summary>
	/// Each raise runs every attached handler with exactly the message passed in. No filtering by
	/// guild or any other field happens here, so a handler that cares about only some results has
	/// to check the message itself.
	/// </summary>
	public void Call_rs_guild_search_name( rs_guild_search_name Protocol ){
		if( rs_guild_search_name_event != null ){
			rs_guild_search_name_event( Protocol );
		}
	}

	public delegate void __rs_kick_guild_member(rs_kick_guild_member Protocol);
	public event __rs_kick_guild_member rs_kick_guild_member_event;
	public void Call_rs_kick_guild_member( rs_kick_guild_member Protocol ){
		if( rs_kick_guild_member_event != null ){
			rs_kick_guild_member_event( Protocol );
		}
	}

	public delegate void __rs_delegate_master(rs_delegate_master Protocol);
	public event __rs_delegate_master rs_delegate_master_event;
	public void Call_rs_delegate_master( rs_delegate_master Protocol ){
		if( rs_delegate_master_event != null ){
			rs_delegate_master_event( Protocol );
		}
	}

	public delegate void __rs_guild_history(rs_guild_history Protocol);
	public event __rs_guild_history rs_guild_history_event;
	public void Call_rs_guild_history( rs_guild_history Protocol ){
		if( rs_guild_history_event != null ){
			rs_guild_history_event( Protocol );
		}
	}

	public delegate void __rs_add_guild_history(rs_add_guild_history Protocol);
	public event __rs_add_guild_history rs_add_guild_history_event;
	/// <summary>
	/// Handlers run in attachment order, not in the order messages were created. If two threads
	/// call Call_rs_add_guild_history at once, the handlers run on both threads at the same time,
	/// and nothing here puts the two messages in order.
	/// </summary>
	public void Call_rs_add_guild_history( rs_add_guild_history Protocol ){
		if( rs_add_guild_history_event != null ){
			rs_add_guild_history_event( Protocol );
		}
	}

	public delegate void __rs_donate_guild(rs_donate_guild Protocol);
	public event __rs_donate_guild rs_donate_guild_event;
	public void Call_rs_donate_guild( rs_donate_guild Protocol ){
		if( rs_donate_guild_event != null ){
			rs_donate_guild_event( Protocol );
		}
	}

	public delegate void __rs_guild_status(rs_guild_status Protocol);
	public event __rs_guild_status rs_guild_status_event;
	public void Call_rs_guild_status( rs_guild_status Protocol ){
		if( rs_guild_status_event != null ){
			rs_guild_status_event( Protocol );
		}
	}

	public delegate void __rs_guild_league_info(rs_guild_league_info Protocol);
	public event __rs_guild_league_info rs_guild_league_info_event;
	public void Call_rs_guild_league_info( rs_guild_league_info Protocol ){
		if( rs_guild_league_info_event != null ){
			rs_guild_league_info_event( Protocol );
		}
	}

	public delegate void __rs_league_guildlist(rs_league_guildlist Protocol);
	public event __rs_league_guildlist rs_league_guildlist_event;
	/// <summary>
	/// This event and rs_guildlist_event earlier are separate lists. A handler that should react to
	/// both guild list messages must be attached to both events.
	/// </summary>
	public void Call_rs_league_guildlist( rs_league_guildlist Protocol ){
		if( rs_league_guildlist_event != null ){
			rs_league_guildlist_event( Protocol );
		}
	}

	public delegate void __rs_league_guild_score(rs_league_guild_score Protocol);
	public event __rs_league_guild_score rs_league_guild_score_event;
	public void Call_rs_league_guild_score( rs_league_guild_score Protocol ){
		if( rs_league_guild_score_event != null ){
			rs_league_guild_score_event( Protocol );
		}
	}

	public delegate void __rs_league_match_register(rs_league_match_register Protocol);
	public event __rs_league_match_register rs_league_match_register_event;
	public void Call_rs_league_match_register( rs_league_match_register Protocol ){
		if( rs_league_match_register_event != null ){
			rs_league_match_register_event( Protocol );
		}
	}

	public delegate void __rs_league_match_info(rs_league_match_info Protocol);
	public event __rs_league_match_info rs_league_match_info_event;
	public void Call_rs_league_match_info( rs_league_match_info Protocol ){
		if( rs_league_match_info_event != null ){
			rs_league_match_info_event( Protocol );
		}
	}

	public delegate void __rs_league_match_score(rs_league_match_score Protocol);
	public event __rs_league_match_score rs_league_match_score_event;
	/// <summary>
	/// This event is distinct from rs_league_guild_score_event and rs_pvp_match_score_event. Three
	/// separate score channels exist, and each Call_ method reaches only its own list.
	/// </summary>
	public void Call_rs_league_match_score( rs_league_match_score Protocol ){
		if( rs_league_match_score_event != null ){
			rs_league_match_score_event( Protocol );
		}
	}

	public delegate void __rs_league_match_result(rs_league_match_result Protocol);
	public event __rs_league_match_result rs_league_match_result_event;
	public void Call_rs_league_match_result( rs_league_match_result Protocol ){
		if( rs_league_match_result_event != null ){
			rs_league_match_result_event( Protocol );
		}
	}

	public delegate void __rs_league_match_pass(rs_league_match_pass Protocol);
	public event __rs_league_match_pass rs_league_match_pass_event;
	public void Call_rs_league_match_pass( rs_league_match_pass Protocol ){
		if( rs_league_match_pass_event != null ){
			rs_league_match_pass_event( Protocol );
		}
	}

	public delegate void __rs_guild_change_emblem(rs_guild_change_emblem Protocol);
	public event __rs_guild_change_emblem rs_guild_change_emblem_event;
	/// <summary>
	/// Detaching with -= a handler that was never attached is not an error. The list is left
	/// unchanged, so a double unsubscribe from rs_guild_change_emblem_event fails silently rather
	/// than throwing.
	/// </summary>
	public void Call_rs_guild_change_emblem( rs_guild_change_emblem Protocol ){
		if( rs_guild_change_emblem_event != null ){
			rs_guild_change_emblem_event( Protocol );
		}
	}

	public delegate void __rs_guild_member_list(rs_guild_member_list Protocol);
	public event __rs_guild_member_list rs_guild_member_list_event;
	public void Call_rs_guild_member_list( rs_guild_member_list Protocol ){
		if( rs_guild_member_list_event != null ){
			rs_guild_member_list_event( Protocol );
		}
	}

	public delegate void __rs_guild_member_list_end(rs_guild_member_list_end Protocol);
	public event __rs_guild_member_list_end rs_guild_member_list_end_event;
	/// <summary>
	/// This end event closes nothing inside the class. rs_guild_member_list_event stays subscribed
	/// and can be raised again after Call_rs_guild_member_list_end, and its handlers will run as
	/// usual.
	/// </summary>
	public void Call_rs_guild_member_list_end( rs_guild_member_list_end Protocol ){
		if( rs_guild_member_list_end_event != null ){
			rs_guild_member_list_end_event( Protocol );
		}
	}

	public delegate void __rs_champ_match_info(rs_champ_match_info Protocol);
	public event __rs_champ_match_info rs_champ_match_info_event;
	public void Call_rs_champ_match_info( rs_champ_match_info Protocol ){
		if( rs_champ_match_info_event != null ){
			rs_champ_match_info_event( Protocol );
		}
	}

	public delegate void __rs_pvp_register(rs_pvp_register Protocol);
	public event __rs_pvp_register rs_pvp_register_event;
	/// <summary>
	/// Call_rs_pvp_register and Call_rs_pvp_unregister further down raise separate events. No
	/// registration state is kept here, so calling unregister without a prior register simply runs
	/// the unregister handlers.
	/// </summary>
	public void Call_rs_pvp_register( rs_pvp_register Protocol ){
		if( rs_pvp_register_event != null ){
			rs_pvp_register_event( Protocol );
		}
	}

	public delegate void __rs_pvp_matched(rs_pvp_matched Protocol);
	public event __rs_pvp_matched rs_pvp_matched_event;
	public void Call_rs_pvp_matched( rs_pvp_matched Protocol ){
		if( rs_pvp_matched_event != null ){
			rs_pvp_matched_event( Protocol );
		}
	}

	public delegate void __rs_pvp_match_info(rs_pvp_match_info Protocol);
	public event __rs_pvp_match_info rs_pvp_match_info_event;
	public void Call_rs_pvp_match_info( rs_pvp_match_info Protocol ){
		if( rs_pvp_match_info_event != null ){
			rs_pvp_match_info_event( Protocol );
		}
	}

	public delegate void __rs_pvp_ready(rs_pvp_ready Protocol);
	public event __rs_pvp_ready rs_pvp_ready_event;
	public void Call_rs_pvp_ready( rs_pvp_ready Protocol ){
		if( rs_pvp_ready_event != null ){
			rs_pvp_ready_event( Protocol );
		}
	}

	public delegate void __rs_pvp_start(rs_pvp_start Protocol);
	public event __rs_pvp_start rs_pvp_start_event;
	public void Call_rs_pvp_start( rs_pvp_start Protocol ){
		if( rs_pvp_start_event != null ){
			rs_pvp_start_event( Protocol );
		}
	}

	public delegate void __rs_pvp_closed(rs_pvp_closed Protocol);
	public event __rs_pvp_closed rs_pvp_closed_event;
	/// <summary>
	/// Nothing here detaches the pvp handlers after rs_pvp_closed is raised. Subscribers stay
	/// attached until their own -=, and later pvp messages on this instance still reach them.
	/// </summary>
	public void Call_rs_pvp_closed( rs_pvp_closed Protocol ){
		if( rs_pvp_closed_event != null ){
			rs_pvp_closed_event( Protocol );
		}
	}

	public delegate void __rs_pvp_unregister(rs_pvp_unregister Protocol);
	public event __rs_pvp_unregister rs_pvp_unregister_event;
	public void Call_rs_pvp_unregister( rs_pvp_unregister Protocol ){
		if( rs_pvp_unregister_event != null ){
			rs_pvp_unregister_event( Protocol );
		}
	}

	public delegate void __rs_pvp_entry_fee(rs_pvp_entry_fee Protocol);
	public event __rs_pvp_entry_fee rs_pvp_entry_fee_event;
	public void Call_rs_pvp_entry_fee( rs_pvp_entry_fee Protocol ){
		if( rs_pvp_entry_fee_event != null ){
			rs_pvp_entry_fee_event( Protocol );
		}
	}

	public delegate void __rs_pvp_send_message(rs_pvp_send_message Protocol);
	public event __rs_pvp_send_message rs_pvp_send_message_event;
	public void Call_rs_pvp_send_message( rs_pvp_send_message Protocol ){
		if( rs_pvp_send_message_event != null ){
			rs_pvp_send_message_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_move(rs_pvp_cue_move Protocol);
	public event __rs_pvp_cue_move rs_pvp_cue_move_event;
	public void Call_rs_pvp_cue_move( rs_pvp_cue_move Protocol ){
		if( rs_pvp_cue_move_event != null ){
			rs_pvp_cue_move_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot(rs_pvp_shot Protocol);
	public event __rs_pvp_shot rs_pvp_shot_event;
	/// <summary>
	/// This event is independent of rs_pvp_shot_b_event and rs_pvp_shot_move_event. A shot raised
	/// through Call_rs_pvp_shot reaches only rs_pvp_shot_event handlers.
	/// </summary>
	public void Call_rs_pvp_shot( rs_pvp_shot Protocol ){
		if( rs_pvp_shot_event != null ){
			rs_pvp_shot_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot_result(rs_pvp_shot_result Protocol);
	public event __rs_pvp_shot_result rs_pvp_shot_result_event;
	public void Call_rs_pvp_shot_result( rs_pvp_shot_result Protocol ){
		if( rs_pvp_shot_result_event != null ){
			rs_pvp_shot_result_event( Protocol );
		}
	}

	public delegate void __rs_pvp_my_ball_group(rs_pvp_my_ball_group Protocol);
	public event __rs_pvp_my_ball_group rs_pvp_my_ball_group_event;
	public void Call_rs_pvp_my_ball_group( rs_pvp_my_ball_group Protocol ){
		if( rs_pvp_my_ball_group_event != null ){
			rs_pvp_my_ball_group_event( Protocol );
		}
	}

	public delegate void __rs_pvp_ball_inhand(rs_pvp_ball_inhand Protocol);
	public event __rs_pvp_ball_inhand rs_pvp_ball_inhand_event;
	public void Call_rs_pvp_ball_inhand( rs_pvp_ball_inhand Protocol ){
		if( rs_pvp_ball_inhand_event != null ){
			rs_pvp_ball_inhand_event( Protocol );
		}
	}

	public delegate void __rs_pvp_call_pocket(rs_pvp_call_pocket Protocol);
	public event __rs_pvp_call_pocket rs_pvp_call_pocket_event;
	public void Call_rs_pvp_call_pocket( rs_pvp_call_pocket Protocol ){
		if( rs_pvp_call_pocket_event != null ){
			rs_pvp_call_pocket_event( Protocol );
		}
	}

	public delegate void __rs_pvp_turn_start(rs_pvp_turn_start Protocol);
	public event __rs_pvp_turn_start rs_pvp_turn_start_event;
	/// <summary>
	/// Every pvp Call_ method can be called in any order. Raising Call_rs_pvp_turn_start before
	/// rs_pvp_start or after rs_pvp_closed still runs its handlers, so any turn order has to be
	/// enforced by the caller or by the handlers.
	/// </summary>
	public void Call_rs_pvp_turn_start( rs_pvp_turn_start Protocol ){
		if( rs_pvp_turn_start_event != null ){
			rs_pvp_turn_start_event( Protocol );
		}
	}

	public delegate void __rs_pvp_result(rs_pvp_result Protocol);
	public event __rs_pvp_result rs_pvp_result_event;
	public void Call_rs_pvp_result( rs_pvp_result Protocol ){
		if( rs_pvp_result_event != null ){
			rs_pvp_result_event( Protocol );
		}
	}

	public delegate void __rs_pvp_reentry(rs_pvp_reentry Protocol);
	public event __rs_pvp_reentry rs_pvp_reentry_event;
	public void Call_rs_pvp_reentry( rs_pvp_reentry Protocol ){
		if( rs_pvp_reentry_event != null ){
			rs_pvp_reentry_event( Protocol );
		}
	}

	public delegate void __rs_pvp_leave(rs_pvp_leave Protocol);
	public event __rs_pvp_leave rs_pvp_leave_event;
	public void Call_rs_pvp_leave( rs_pvp_leave Protocol ){
		if( rs_pvp_leave_event != null ){
			rs_pvp_leave_event( Protocol );
		}
	}

	public delegate void __rs_stage_list(rs_stage_list Protocol);
	public event __rs_stage_list rs_stage_list_event;
	/// <summary>
	/// This channel is separate from rs_load_mission_stages_event and rs_stage_event_data_event.
	/// Each stage message kind has to be subscribed on its own.
	/// </summary>
	public void Call_rs_stage_list( rs_stage_list Protocol ){
		if( rs_stage_list_event != null ){
			rs_stage_list_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot_move(rs_pvp_shot_move Protocol);
	public event __rs_pvp_shot_move rs_pvp_shot_move_event;
	public void Call_rs_pvp_shot_move( rs_pvp_shot_move Protocol ){
		if( rs_pvp_shot_move_event != null ){
			rs_pvp_shot_move_event( Protocol );
		}
	}

	public delegate void __rs_group_match_user_count(rs_group_match_user_count Protocol);
	public event __rs_group_match_user_count rs_group_match_user_count_event;
	public void Call_rs_group_match_user_count( rs_group_match_user_count Protocol ){
		if( rs_group_match_user_count_event != null ){
			rs_group_match_user_count_event( Protocol );
		}
	}

	public delegate void __rs_group_match_user_info(rs_group_match_user_info Protocol);
	public event __rs_group_match_user_info rs_group_match_user_info_event;
	public void Call_rs_group_match_user_info( rs_group_match_user_info Protocol ){
		if( rs_group_match_user_info_event != null ){
			rs_group_match_user_info_event( Protocol );
		}
	}

	public delegate void __rs_tournament_match_info(rs_tournament_match_info Protocol);
	public event __rs_tournament_match_info rs_tournament_match_info_event;
	/// <summary>
	/// This event and rs_sub_tournament_info_event below carry different message types on
	/// independent lists. A handler on one of them sees none of the other's messages.
	/// </summary>
	public void Call_rs_tournament_match_info( rs_tournament_match_info Protocol ){
		if( rs_tournament_match_info_event != null ){
			rs_tournament_match_info_event( Protocol );
		}
	}

	public delegate void __rs_sub_tournament_info(rs_sub_tournament_info Protocol);
	public event __rs_sub_tournament_info rs_sub_tournament_info_event;
	public void Call_rs_sub_tournament_info( rs_sub_tournament_info Protocol ){
		if( rs_sub_tournament_info_event != null ){
			rs_sub_tournament_info_event( Protocol );
		}
	}

	public delegate void __rs_tournament_result(rs_tournament_result Protocol);
	public event __rs_tournament_result rs_tournament_result_event;
	public void Call_rs_tournament_result( rs_tournament_result Protocol ){
		if( rs_tournament_result_event != null ){
			rs_tournament_result_event( Protocol );
		}
	}

	public delegate void __rs_pvp_invite(rs_pvp_invite Protocol);
	public event __rs_pvp_invite rs_pvp_invite_event;
	public void Call_rs_pvp_invite( rs_pvp_invite Protocol ){
		if( rs_pvp_invite_event != null ){
			rs_pvp_invite_event( Protocol );
		}
	}

	public delegate void __rs_pvp_invited(rs_pvp_invited Protocol);
	public event __rs_pvp_invited rs_pvp_invited_event;
	/// <summary>
	/// This event and rs_pvp_invite_event above are separate lists, and so is rs_pvp_accept_event
	/// below. The chain of invite, invited and accept exists only in the sequence of Call_ calls
	/// made by outside code.
	/// </summary>
	public void Call_rs_pvp_invited( rs_pvp_invited Protocol ){
		if( rs_pvp_invited_event != null ){
			rs_pvp_invited_event( Protocol );
		}
	}

	public delegate void __rs_pvp_accept(rs_pvp_accept Protocol);
	public event __rs_pvp_accept rs_pvp_accept_event;
	public void Call_rs_pvp_accept( rs_pvp_accept Protocol ){
		if( rs_pvp_accept_event != null ){
			rs_pvp_accept_event( Protocol );
		}
	}

	public delegate void __rs_pvp_rejoinable_match(rs_pvp_rejoinable_match Protocol);
	public event __rs_pvp_rejoinable_match rs_pvp_rejoinable_match_event;
	public void Call_rs_pvp_rejoinable_match( rs_pvp_rejoinable_match Protocol ){
		if( rs_pvp_rejoinable_match_event != null ){
			rs_pvp_rejoinable_match_event( Protocol );
		}
	}

	public delegate void __rs_pvp_rejoin_match(rs_pvp_rejoin_match Protocol);
	public event __rs_pvp_rejoin_match rs_pvp_rejoin_match_event;
	/// <summary>
	/// This event is separate from rs_pvp_rejoinable_match_event and rs_pvp_rejoin_match_b_event.
	/// Handlers attached only to the plain rejoin form do not run for the _b form.
	/// </summary>
	public void Call_rs_pvp_rejoin_match( rs_pvp_rejoin_match Protocol ){
		if( rs_pvp_rejoin_match_event != null ){
			rs_pvp_rejoin_match_event( Protocol );
		}
	}

	public delegate void __rs_pvp_disconnect(rs_pvp_disconnect Protocol);
	public event __rs_pvp_disconnect rs_pvp_disconnect_event;
	public void Call_rs_pvp_disconnect( rs_pvp_disconnect Protocol ){
		if( rs_pvp_disconnect_event != null ){
			rs_pvp_disconnect_event( Protocol );
		}
	}

	public delegate void __rs_pvp_connect(rs_pvp_connect Protocol);
	public event __rs_pvp_connect rs_pvp_connect_event;
	/// <summary>
	/// rs_pvp_connect and rs_pvp_disconnect above are separate events with no shared flag. This
	/// class does not track whether a player is connected, so handlers must keep that state
	/// themselves.
	/// </summary>
	public void Call_rs_pvp_connect( rs_pvp_connect Protocol ){
		if( rs_pvp_connect_event != null ){
			rs_pvp_connect_event( Protocol );
		}
	}

	public delegate void __rs_pvp_rematch(rs_pvp_rematch Protocol);
	public event __rs_pvp_rematch rs_pvp_rematch_event;
	public void Call_rs_pvp_rematch( rs_pvp_rematch Protocol ){
		if( rs_pvp_rematch_event != null ){
			rs_pvp_rematch_event( Protocol );
		}
	}

	public delegate void __rs_pvp_match_score(rs_pvp_match_score Protocol);
	public event __rs_pvp_match_score rs_pvp_match_score_event;
	public void Call_rs_pvp_match_score( rs_pvp_match_score Protocol ){
		if( rs_pvp_match_score_event != null ){
			rs_pvp_match_score_event( Protocol );
		}
	}

	public delegate void __rs_race_match_info(rs_race_match_info Protocol);
	public event __rs_race_match_info rs_race_match_info_event;
	public void Call_rs_race_match_info( rs_race_match_info Protocol ){
		if( rs_race_match_info_event != null ){
			rs_race_match_info_event( Protocol );
		}
	}

	public delegate void __rs_race_match_sub_info(rs_race_match_sub_info Protocol);
	public event __rs_race_match_sub_info rs_race_match_sub_info_event;
	/// <summary>
	/// This event is independent of rs_race_match_info_event and rs_race_result_event. The race
	/// messages reach their subscribers only through their own Call_ methods.
	/// </summary>
	public void Call_rs_race_match_sub_info( rs_race_match_sub_info Protocol ){
		if( rs_race_match_sub_info_event != null ){
			rs_race_match_sub_info_event( Protocol );
		}
	}

	public delegate void __rs_race_result(rs_race_result Protocol);
	public event __rs_race_result rs_race_result_event;
	public void Call_rs_race_result( rs_race_result Protocol ){
		if( rs_race_result_event != null ){
			rs_race_result_event( Protocol );
		}
	}

	public delegate void __rs_pvp_user_update(rs_pvp_user_update Protocol);
	public event __rs_pvp_user_update rs_pvp_user_update_event;
	public void Call_rs_pvp_user_update( rs_pvp_user_update Protocol ){
		if( rs_pvp_user_update_event != null ){
			rs_pvp_user_update_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_spin(rs_pvp_cue_spin Protocol);
	public event __rs_pvp_cue_spin rs_pvp_cue_spin_event;
	public void Call_rs_pvp_cue_spin( rs_pvp_cue_spin Protocol ){
		if( rs_pvp_cue_spin_event != null ){
			rs_pvp_cue_spin_event( Protocol );
		}
	}

	public delegate void __rs_save_shot_clip(rs_save_shot_clip Protocol);
	public event __rs_save_shot_clip rs_save_shot_clip_event;
	/// <summary>
	/// This event and rs_load_shot_clip_event below are separate. Raising Call_rs_save_shot_clip
	/// stores nothing in this class, and later load messages come only from their own Call_ method.
	/// </summary>
	public void Call_rs_save_shot_clip( rs_save_shot_clip Protocol ){
		if( rs_save_shot_clip_event != null ){
			rs_save_shot_clip_event( Protocol );
		}
	}

	public delegate void __rs_load_shot_clip(rs_load_shot_clip Protocol);
	public event __rs_load_shot_clip rs_load_shot_clip_event;
	public void Call_rs_load_shot_clip( rs_load_shot_clip Protocol ){
		if( rs_load_shot_clip_event != null ){
			rs_load_shot_clip_event( Protocol );
		}
	}

	public delegate void __rs_load_mission_stage_summary(rs_load_mission_stage_summary Protocol);
	public event __rs_load_mission_stage_summary rs_load_mission_stage_summary_event;
	public void Call_rs_load_mission_stage_summary( rs_load_mission_stage_summary Protocol ){
		if( rs_load_mission_stage_summary_event != null ){
			rs_load_mission_stage_summary_event( Protocol );
		}
	}

	public delegate void __rs_step_mission_stage(rs_step_mission_stage Protocol);
	public event __rs_step_mission_stage rs_step_mission_stage_event;
	/// <summary>
	/// Separate from rs_mission_stage_complete_event below, so a subscriber that follows a mission
	/// stage through each step and its completion must attach to both events.
	/// </summary>
	public void Call_rs_step_mission_stage( rs_step_mission_stage Protocol ){
		if( rs_step_mission_stage_event != null ){
			rs_step_mission_stage_event( Protocol );
		}
	}

	public delegate void __rs_mission_stage_complete(rs_mission_stage_complete Protocol);
	public event __rs_mission_stage_complete rs_mission_stage_complete_event;
	public void Call_rs_mission_stage_complete( rs_mission_stage_complete Protocol ){
		if( rs_mission_stage_complete_event != null ){
			rs_mission_stage_complete_event( Protocol );
		}
	}

	public delegate void __rs_load_mission_stages(rs_load_mission_stages Protocol);
	public event __rs_load_mission_stages rs_load_mission_stages_event;
	public void Call_rs_load_mission_stages( rs_load_mission_stages Protocol ){
		if( rs_load_mission_stages_event != null ){
			rs_load_mission_stages_event( Protocol );
		}
	}

	public delegate void __rs_pvp_sudden_death(rs_pvp_sudden_death Protocol);
	public event __rs_pvp_sudden_death rs_pvp_sudden_death_event;
	/// <summary>
	/// The same null check applies: with no handler attached, Call_rs_pvp_sudden_death does nothing
	/// and returns. The event is not held back for a match view that subscribes afterwards.
	/// </summary>
	public void Call_rs_pvp_sudden_death( rs_pvp_sudden_death Protocol ){
		if( rs_pvp_sudden_death_event != null ){
			rs_pvp_sudden_death_event( Protocol );
		}
	}

	public delegate void __rs_shot_clip_info(rs_shot_clip_info Protocol);
	public event __rs_shot_clip_info rs_shot_clip_info_event;
	public void Call_rs_shot_clip_info( rs_shot_clip_info Protocol ){
		if( rs_shot_clip_info_event != null ){
			rs_shot_clip_info_event( Protocol );
		}
	}

	public delegate void __rs_shot_clip_shared(rs_shot_clip_shared Protocol);
	public event __rs_shot_clip_shared rs_shot_clip_shared_event;
	public void Call_rs_shot_clip_shared( rs_shot_clip_shared Protocol ){
		if( rs_shot_clip_shared_event != null ){
			rs_shot_clip_shared_event( Protocol );
		}
	}

	public delegate void __rs_pvp_card_list(rs_pvp_card_list Protocol);
	public event __rs_pvp_card_list rs_pvp_card_list_event;
	public void Call_rs_pvp_card_list( rs_pvp_card_list Protocol ){
		if( rs_pvp_card_list_event != null ){
			rs_pvp_card_list_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_move_b(rs_pvp_cue_move_b Protocol);
	public event __rs_pvp_cue_move_b rs_pvp_cue_move_b_event;
	/// <summary>
	/// Each _b channel is a separate event from its plain counterpart, for example
	/// rs_pvp_cue_move_b_event against rs_pvp_cue_move_event. Raising one leaves the other's
	/// handlers untouched, so code that handles both forms attaches to both.
	/// </summary>
	public void Call_rs_pvp_cue_move_b( rs_pvp_cue_move_b Protocol ){
		if( rs_pvp_cue_move_b_event != null ){
			rs_pvp_cue_move_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot_b(rs_pvp_shot_b Protocol);
	public event __rs_pvp_shot_b rs_pvp_shot_b_event;
	public void Call_rs_pvp_shot_b( rs_pvp_shot_b Protocol ){
		if( rs_pvp_shot_b_event != null ){
			rs_pvp_shot_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_ball_inhand_b(rs_pvp_ball_inhand_b Protocol);
	public event __rs_pvp_ball_inhand_b rs_pvp_ball_inhand_b_event;
	public void Call_rs_pvp_ball_inhand_b( rs_pvp_ball_inhand_b Protocol ){
		if( rs_pvp_ball_inhand_b_event != null ){
			rs_pvp_ball_inhand_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot_move_b(rs_pvp_shot_move_b Protocol);
	public event __rs_pvp_shot_move_b rs_pvp_shot_move_b_event;
	public void Call_rs_pvp_shot_move_b( rs_pvp_shot_move_b Protocol ){
		if( rs_pvp_shot_move_b_event != null ){
			rs_pvp_shot_move_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_spin_b(rs_pvp_cue_spin_b Protocol);
	public event __rs_pvp_cue_spin_b rs_pvp_cue_spin_b_event;
	public void Call_rs_pvp_cue_spin_b( rs_pvp_cue_spin_b Protocol ){
		if( rs_pvp_cue_spin_b_event != null ){
			rs_pvp_cue_spin_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_shot_result_b(rs_pvp_shot_result_b Protocol);
	public event __rs_pvp_shot_result_b rs_pvp_shot_result_b_event;
	public void Call_rs_pvp_shot_result_b( rs_pvp_shot_result_b Protocol ){
		if( rs_pvp_shot_result_b_event != null ){
			rs_pvp_shot_result_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_rejoin_match_b(rs_pvp_rejoin_match_b Protocol);
	public event __rs_pvp_rejoin_match_b rs_pvp_rejoin_match_b_event;
	public void Call_rs_pvp_rejoin_match_b( rs_pvp_rejoin_match_b Protocol ){
		if( rs_pvp_rejoin_match_b_event != null ){
			rs_pvp_rejoin_match_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_move2_b(rs_pvp_cue_move2_b Protocol);
	public event __rs_pvp_cue_move2_b rs_pvp_cue_move2_b_event;
	/// <summary>
	/// rs_pvp_cue_move2_b_event and rs_pvp_cue_move3_b_event below are two more independent lists
	/// alongside rs_pvp_cue_move_b_event. Each numbered form reaches only its own handlers.
	/// </summary>
	public void Call_rs_pvp_cue_move2_b( rs_pvp_cue_move2_b Protocol ){
		if( rs_pvp_cue_move2_b_event != null ){
			rs_pvp_cue_move2_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_cue_move3_b(rs_pvp_cue_move3_b Protocol);
	public event __rs_pvp_cue_move3_b rs_pvp_cue_move3_b_event;
	public void Call_rs_pvp_cue_move3_b( rs_pvp_cue_move3_b Protocol ){
		if( rs_pvp_cue_move3_b_event != null ){
			rs_pvp_cue_move3_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_match_info_b(rs_pvp_match_info_b Protocol);
	public event __rs_pvp_match_info_b rs_pvp_match_info_b_event;
	public void Call_rs_pvp_match_info_b( rs_pvp_match_info_b Protocol ){
		if( rs_pvp_match_info_b_event != null ){
			rs_pvp_match_info_b_event( Protocol );
		}
	}

	public delegate void __rs_pvp_second_chance(rs_pvp_second_chance Protocol);
	public event __rs_pvp_second_chance rs_pvp_second_chance_event;
	/// <summary>
	/// The channels from rs_pvp_second_chance through rs_pvp_aim_count each have their own list.
	/// Raising one never raises another, whatever the messages mean to the match.
	/// </summary>
	public void Call_rs_pvp_second_chance( rs_pvp_second_chance Protocol ){
		if( rs_pvp_second_chance_event != null ){
			rs_pvp_second_chance_event( Protocol );
		}
	}

	public delegate void __rs_pvp_lucky_gauge(rs_pvp_lucky_gauge Protocol);
	public event __rs_pvp_lucky_gauge rs_pvp_lucky_gauge_event;
	public void Call_rs_pvp_lucky_gauge( rs_pvp_lucky_gauge Protocol ){
		if( rs_pvp_lucky_gauge_event != null ){
			rs_pvp_lucky_gauge_event( Protocol );
		}
	}

	public delegate void __rs_pvp_active_skill(rs_pvp_active_skill Protocol);
	public event __rs_pvp_active_skill rs_pvp_active_skill_event;
	/// <summary>
	/// This event is distinct from rs_pvp_use_skill_event near the end of the class. A handler on
	/// rs_pvp_active_skill_event does not run for Call_rs_pvp_use_skill.
	/// </summary>
	public void Call_rs_pvp_active_skill( rs_pvp_active_skill Protocol ){
		if( rs_pvp_active_skill_event != null ){
			rs_pvp_active_skill_event( Protocol );
		}
	}

	public delegate void __rs_pvp_lucky_item(rs_pvp_lucky_item Protocol);
	public event __rs_pvp_lucky_item rs_pvp_lucky_item_event;
	public void Call_rs_pvp_lucky_item( rs_pvp_lucky_item Protocol ){
		if( rs_pvp_lucky_item_event != null ){
			rs_pvp_lucky_item_event( Protocol );
		}
	}

	public delegate void __rs_pvp_char_info(rs_pvp_char_info Protocol);
	public event __rs_pvp_char_info rs_pvp_char_info_event;
	public void Call_rs_pvp_char_info( rs_pvp_char_info Protocol ){
		if( rs_pvp_char_info_event != null ){
			rs_pvp_char_info_event( Protocol );
		}
	}

	public delegate void __rs_pvp_foul_guard(rs_pvp_foul_guard Protocol);
	public event __rs_pvp_foul_guard rs_pvp_foul_guard_event;
	public void Call_rs_pvp_foul_guard( rs_pvp_foul_guard Protocol ){
		if( rs_pvp_foul_guard_event != null ){
			rs_pvp_foul_guard_event( Protocol );
		}
	}

	public delegate void __rs_pvp_aim_count(rs_pvp_aim_count Protocol);
	public event __rs_pvp_aim_count rs_pvp_aim_count_event;
	public void Call_rs_pvp_aim_count( rs_pvp_aim_count Protocol ){
		if( rs_pvp_aim_count_event != null ){
			rs_pvp_aim_count_event( Protocol );
		}
	}

	public delegate void __rs_arena_info(rs_arena_info Protocol);
	public event __rs_arena_info rs_arena_info_event;
	public void Call_rs_arena_info( rs_arena_info Protocol ){
		if( rs_arena_info_event != null ){
			rs_arena_info_event( Protocol );
		}
	}

	public delegate void __rs_arena_rank_list(rs_arena_rank_list Protocol);
	public event __rs_arena_rank_list rs_arena_rank_list_event;
	/// <summary>
	/// This event is independent of rs_arena_info_event above. A handler attached to one does not
	/// receive the other's messages.
	/// </summary>
	public void Call_rs_arena_rank_list( rs_arena_rank_list Protocol ){
		if( rs_arena_rank_list_event != null ){
			rs_arena_rank_list_event( Protocol );
		}
	}

	public delegate void __rs_pvp_arena_register(rs_pvp_arena_register Protocol);
	public event __rs_pvp_arena_register rs_pvp_arena_register_event;
	public void Call_rs_pvp_arena_register( rs_pvp_arena_register Protocol ){
		if( rs_pvp_arena_register_event != null ){
			rs_pvp_arena_register_event( Protocol );
		}
	}

	public delegate void __rs_arena_entry(rs_arena_entry Protocol);
	public event __rs_arena_entry rs_arena_entry_event;
	public void Call_rs_arena_entry( rs_arena_entry Protocol ){
		if( rs_arena_entry_event != null ){
			rs_arena_entry_event( Protocol );
		}
	}

	public delegate void __rs_arena_group_data(rs_arena_group_data Protocol);
	public event __rs_arena_group_data rs_arena_group_data_event;
	/// <summary>
	/// This event and rs_arena_data_event below are separate lists. Call_rs_arena_group_data does
	/// not raise rs_arena_data_event for any entries its message may contain.
	/// </summary>
	public void Call_rs_arena_group_data( rs_arena_group_data Protocol ){
		if( rs_arena_group_data_event != null ){
			rs_arena_group_data_event( Protocol );
		}
	}

	public delegate void __rs_arena_data(rs_arena_data Protocol);
	public event __rs_arena_data rs_arena_data_event;
	public void Call_rs_arena_data( rs_arena_data Protocol ){
		if( rs_arena_data_event != null ){
			rs_arena_data_event( Protocol );
		}
	}

	public delegate void __rs_arena_gacha_box(rs_arena_gacha_box Protocol);
	public event __rs_arena_gacha_box rs_arena_gacha_box_event;
	public void Call_rs_arena_gacha_box( rs_arena_gacha_box Protocol ){
		if( rs_arena_gacha_box_event != null ){
			rs_arena_gacha_box_event( Protocol );
		}
	}

	public delegate void __rs_item_discount_rate(rs_item_discount_rate Protocol);
	public event __rs_item_discount_rate rs_item_discount_rate_event;
	public void Call_rs_item_discount_rate( rs_item_discount_rate Protocol ){
		if( rs_item_discount_rate_event != null ){
			rs_item_discount_rate_event( Protocol );
		}
	}

	public delegate void __rs_pvp_register_geomatch(rs_pvp_register_geomatch Protocol);
	public event __rs_pvp_register_geomatch rs_pvp_register_geomatch_event;
	/// <summary>
	/// This channel is distinct from rs_pvp_register_event and rs_pvp_arena_register_event. Each
	/// kind of registration reply reaches only the handlers on its own event.
	/// </summary>
	public void Call_rs_pvp_register_geomatch( rs_pvp_register_geomatch Protocol ){
		if( rs_pvp_register_geomatch_event != null ){
			rs_pvp_register_geomatch_event( Protocol );
		}
	}

	public delegate void __rs_regist_account(rs_regist_account Protocol);
	public event __rs_regist_account rs_regist_account_event;
	/// <summary>
	/// The account channels here and below are each independent. Call_rs_regist_account does not
	/// trigger login, verify or any other account event, and rs_unregist_account_event is a
	/// separate list.
	/// </summary>
	public void Call_rs_regist_account( rs_regist_account Protocol ){
		if( rs_regist_account_event != null ){
			rs_regist_account_event( Protocol );
		}
	}

	public delegate void __rs_latest_appversion(rs_latest_appversion Protocol);
	public event __rs_latest_appversion rs_latest_appversion_event;
	/// <summary>
	/// This event and rs_version_event further down are separate events. A handler on one sees none
	/// of the other's messages.
	/// </summary>
	public void Call_rs_latest_appversion( rs_latest_appversion Protocol ){
		if( rs_latest_appversion_event != null ){
			rs_latest_appversion_event( Protocol );
		}
	}

	public delegate void __rs_unregist_account(rs_unregist_account Protocol);
	public event __rs_unregist_account rs_unregist_account_event;
	public void Call_rs_unregist_account( rs_unregist_account Protocol ){
		if( rs_unregist_account_event != null ){
			rs_unregist_account_event( Protocol );
		}
	}

	public delegate void __rs_kakao_verify(rs_kakao_verify Protocol);
	public event __rs_kakao_verify rs_kakao_verify_event;
	public void Call_rs_kakao_verify( rs_kakao_verify Protocol ){
		if( rs_kakao_verify_event != null ){
			rs_kakao_verify_event( Protocol );
		}
	}

	public delegate void __rs_set_kakao_account(rs_set_kakao_account Protocol);
	public event __rs_set_kakao_account rs_set_kakao_account_event;
	public void Call_rs_set_kakao_account( rs_set_kakao_account Protocol ){
		if( rs_set_kakao_account_event != null ){
			rs_set_kakao_account_event( Protocol );
		}
	}

	public delegate void __rs_logout_kakao_account(rs_logout_kakao_account Protocol);
	public event __rs_logout_kakao_account rs_logout_kakao_account_event;
	public void Call_rs_logout_kakao_account( rs_logout_kakao_account Protocol ){
		if( rs_logout_kakao_account_event != null ){
			rs_logout_kakao_account_event( Protocol );
		}
	}

	public delegate void __rs_facebook_verify(rs_facebook_verify Protocol);
	public event __rs_facebook_verify rs_facebook_verify_event;
	public void Call_rs_facebook_verify( rs_facebook_verify Protocol ){
		if( rs_facebook_verify_event != null ){
			rs_facebook_verify_event( Protocol );
		}
	}

	public delegate void __rs_set_facebook_account(rs_set_facebook_account Protocol);
	public event __rs_set_facebook_account rs_set_facebook_account_event;
	public void Call_rs_set_facebook_account( rs_set_facebook_account Protocol ){
		if( rs_set_facebook_account_event != null ){
			rs_set_facebook_account_event( Protocol );
		}
	}

	public delegate void __rs_logout_facebook_account(rs_logout_facebook_account Protocol);
	public event __rs_logout_facebook_account rs_logout_facebook_account_event;
	public void Call_rs_logout_facebook_account( rs_logout_facebook_account Protocol ){
		if( rs_logout_facebook_account_event != null ){
			rs_logout_facebook_account_event( Protocol );
		}
	}

	public delegate void __rs_invite_link(rs_invite_link Protocol);
	public event __rs_invite_link rs_invite_link_event;
	/// <summary>
	/// This event is separate from rs_invite_info_event and rs_set_installlink_event below, with no
	/// state shared among the three.
	/// </summary>
	public void Call_rs_invite_link( rs_invite_link Protocol ){
		if( rs_invite_link_event != null ){
			rs_invite_link_event( Protocol );
		}
	}

	public delegate void __rs_set_installlink(rs_set_installlink Protocol);
	public event __rs_set_installlink rs_set_installlink_event;
	public void Call_rs_set_installlink( rs_set_installlink Protocol ){
		if( rs_set_installlink_event != null ){
			rs_set_installlink_event( Protocol );
		}
	}

	public delegate void __rs_invite_info(rs_invite_info Protocol);
	public event __rs_invite_info rs_invite_info_event;
	public void Call_rs_invite_info( rs_invite_info Protocol ){
		if( rs_invite_info_event != null ){
			rs_invite_info_event( Protocol );
		}
	}

	public delegate void __rs_register_recommender(rs_register_recommender Protocol);
	public event __rs_register_recommender rs_register_recommender_event;
	public void Call_rs_register_recommender( rs_register_recommender Protocol ){
		if( rs_register_recommender_event != null ){
			rs_register_recommender_event( Protocol );
		}
	}

	public delegate void __rs_reward_item_list(rs_reward_item_list Protocol);
	public event __rs_reward_item_list rs_reward_item_list_event;
	/// <summary>
	/// The item channels from rs_reward_item_list to rs_item_present_data each keep their own
	/// handlers. Call_rs_purchase_item does not also raise rs_item_sale_data_event.
	/// </summary>
	public void Call_rs_reward_item_list( rs_reward_item_list Protocol ){
		if( rs_reward_item_list_event != null ){
			rs_reward_item_list_event( Protocol );
		}
	}

	public delegate void __rs_clear_item_sale_data(rs_clear_item_sale_data Protocol);
	public event __rs_clear_item_sale_data rs_clear_item_sale_data_event;
	public void Call_rs_clear_item_sale_data( rs_clear_item_sale_data Protocol ){
		if( rs_clear_item_sale_data_event != null ){
			rs_clear_item_sale_data_event( Protocol );
		}
	}

	public delegate void __rs_purchase_item(rs_purchase_item Protocol);
	public event __rs_purchase_item rs_purchase_item_event;
	public void Call_rs_purchase_item( rs_purchase_item Protocol ){
		if( rs_purchase_item_event != null ){
			rs_purchase_item_event( Protocol );
		}
	}

	public delegate void __rs_item_sale_data(rs_item_sale_data Protocol);
	public event __rs_item_sale_data rs_item_sale_data_event;
	/// <summary>
	/// This event is distinct from the rs_item_sale_data_list pair further down. A single sale data
	/// message raised here never reaches handlers on the list pair, and the reverse holds too.
	/// </summary>
	public void Call_rs_item_sale_data( rs_item_sale_data Protocol ){
		if( rs_item_sale_data_event != null ){
			rs_item_sale_data_event( Protocol );
		}
	}

	public delegate void __rs_item_present_data(rs_item_present_data Protocol);
	public event __rs_item_present_data rs_item_present_data_event;
	public void Call_rs_item_present_data( rs_item_present_data Protocol ){
		if( rs_item_present_data_event != null ){
			rs_item_present_data_event( Protocol );
		}
	}

	public delegate void __rs_time_event(rs_time_event Protocol);
	public event __rs_time_event rs_time_event_event;
	/// <summary>
	/// The event name repeats _event because the message type rs_time_event already ends with it.
	/// Subscribers attach to rs_time_event_event, while callers use Call_rs_time_event.
	/// </summary>
	public void Call_rs_time_event( rs_time_event Protocol ){
		if( rs_time_event_event != null ){
			rs_time_event_event( Protocol );
		}
	}

	public delegate void __rs_start_highlow(rs_start_highlow Protocol);
	public event __rs_start_highlow rs_start_highlow_event;
	public void Call_rs_start_highlow( rs_start_highlow Protocol ){
		if( rs_start_highlow_event != null ){
			rs_start_highlow_event( Protocol );
		}
	}

	public delegate void __rs_play_highlow(rs_play_highlow Protocol);
	public event __rs_play_highlow rs_play_highlow_event;
	/// <summary>
	/// The highlow channels (start, play, take prize, cancel) are four separate events. This class
	/// does not track whether a round is in progress, so a play message raised with no start before
	/// it still reaches its handlers.
	/// </summary>
	public void Call_rs_play_highlow( rs_play_highlow Protocol ){
		if( rs_play_highlow_event != null ){
			rs_play_highlow_event( Protocol );
		}
	}

	public delegate void __rs_take_highlow_prize(rs_take_highlow_prize Protocol);
	public event __rs_take_highlow_prize rs_take_highlow_prize_event;
	public void Call_rs_take_highlow_prize( rs_take_highlow_prize Protocol ){
		if( rs_take_highlow_prize_event != null ){
			rs_take_highlow_prize_event( Protocol );
		}
	}

	public delegate void __rs_cancel_highlow(rs_cancel_highlow Protocol);
	public event __rs_cancel_highlow rs_cancel_highlow_event;
	public void Call_rs_cancel_highlow( rs_cancel_highlow Protocol ){
		if( rs_cancel_highlow_event != null ){
			rs_cancel_highlow_event( Protocol );
		}
	}

	public delegate void __rs_use_spin(rs_use_spin Protocol);
	public event __rs_use_spin rs_use_spin_event;
	public void Call_rs_use_spin( rs_use_spin Protocol ){
		if( rs_use_spin_event != null ){
			rs_use_spin_event( Protocol );
		}
	}

	public delegate void __rs_recharge_gold(rs_recharge_gold Protocol);
	public event __rs_recharge_gold rs_recharge_gold_event;
	public void Call_rs_recharge_gold( rs_recharge_gold Protocol ){
		if( rs_recharge_gold_event != null ){
			rs_recharge_gold_event( Protocol );
		}
	}

	public delegate void __rs_item_sale_data_list(rs_item_sale_data_list Protocol);
	public event __rs_item_sale_data_list rs_item_sale_data_list_event;
	/// <summary>
	/// Same list and end contract as the other pairs. This class does not tie
	/// rs_item_sale_data_list_end to the count of items raised before it.
	/// </summary>
	public void Call_rs_item_sale_data_list( rs_item_sale_data_list Protocol ){
		if( rs_item_sale_data_list_event != null ){
			rs_item_sale_data_list_event( Protocol );
		}
	}

	public delegate void __rs_item_sale_data_list_end(rs_item_sale_data_list_end Protocol);
	public event __rs_item_sale_data_list_end rs_item_sale_data_list_end_event;
	public void Call_rs_item_sale_data_list_end( rs_item_sale_data_list_end Protocol ){
		if( rs_item_sale_data_list_end_event != null ){
			rs_item_sale_data_list_end_event( Protocol );
		}
	}

	public delegate void __rs_register_push(rs_register_push Protocol);
	public event __rs_register_push rs_register_push_event;
	/// <summary>
	/// Separate from rs_unregister_push_event below. Raising one does not remove or add handlers on
	/// the other; only += and -= change a list.
	/// </summary>
	public void Call_rs_register_push( rs_register_push Protocol ){
		if( rs_register_push_event != null ){
			rs_register_push_event( Protocol );
		}
	}

	public delegate void __rs_unregister_push(rs_unregister_push Protocol);
	public event __rs_unregister_push rs_unregister_push_event;
	public void Call_rs_unregister_push( rs_unregister_push Protocol ){
		if( rs_unregister_push_event != null ){
			rs_unregister_push_event( Protocol );
		}
	}

	public delegate void __rs_version(rs_version Protocol);
	public event __rs_version rs_version_event;
	public void Call_rs_version( rs_version Protocol ){
		if( rs_version_event != null ){
			rs_version_event( Protocol );
		}
	}

	public delegate void __rs_force_disconnect(rs_force_disconnect Protocol);
	public event __rs_force_disconnect rs_force_disconnect_event;
	/// <summary>
	/// Like the others, Call_rs_force_disconnect only runs handlers. This class holds no
	/// connection, so any disconnect happens in handler code, and with no handler attached nothing
	/// happens at all.
	/// </summary>
	public void Call_rs_force_disconnect( rs_force_disconnect Protocol ){
		if( rs_force_disconnect_event != null ){
			rs_force_disconnect_event( Protocol );
		}
	}

	public delegate void __rs_account_create(rs_account_create Protocol);
	public event __rs_account_create rs_account_create_event;
	public void Call_rs_account_create( rs_account_create Protocol ){
		if( rs_account_create_event != null ){
			rs_account_create_event( Protocol );
		}
	}

	public delegate void __rs_login(rs_login Protocol);
	public event __rs_login rs_login_event;
	/// <summary>
	/// Nothing here requires rs_handshake before rs_login or rs_login before any other channel.
	/// Every Call_ method works at any time on any instance, with or without handlers.
	/// </summary>
	public void Call_rs_login( rs_login Protocol ){
		if( rs_login_event != null ){
			rs_login_event( Protocol );
		}
	}

	public delegate void __rs_logout(rs_logout Protocol);
	public event __rs_logout rs_logout_event;
	public void Call_rs_logout( rs_logout Protocol ){
		if( rs_logout_event != null ){
			rs_logout_event( Protocol );
		}
	}

	public delegate void __rs_handshake(rs_handshake Protocol);
	public event __rs_handshake rs_handshake_event;
	/// <summary>
	/// This event is independent of rs_login_event and rs_relogin_event. A handshake raised here
	/// reaches only the handlers on rs_handshake_event.
	/// </summary>
	public void Call_rs_handshake( rs_handshake Protocol ){
		if( rs_handshake_event != null ){
			rs_handshake_event( Protocol );
		}
	}

	public delegate void __rs_announce_data(rs_announce_data Protocol);
	public event __rs_announce_data rs_announce_data_event;
	public void Call_rs_announce_data( rs_announce_data Protocol ){
		if( rs_announce_data_event != null ){
			rs_announce_data_event( Protocol );
		}
	}

	public delegate void __rs_messagebox(rs_messagebox Protocol);
	public event __rs_messagebox rs_messagebox_event;
	public void Call_rs_messagebox( rs_messagebox Protocol ){
		if( rs_messagebox_event != null ){
			rs_messagebox_event( Protocol );
		}
	}

	public delegate void __rs_under_maintenance(rs_under_maintenance Protocol);
	public event __rs_under_maintenance rs_under_maintenance_event;
	/// <summary>
	/// As everywhere in the class, no message is kept. A subscriber attached to
	/// rs_under_maintenance_event after the message was raised never learns of that message through
	/// this event.
	/// </summary>
	public void Call_rs_under_maintenance( rs_under_maintenance Protocol ){
		if( rs_under_maintenance_event != null ){
			rs_under_maintenance_event( Protocol );
		}
	}

	public delegate void __rs_login_event_data(rs_login_event_data Protocol);
	public event __rs_login_event_data rs_login_event_data_event;
	public void Call_rs_login_event_data( rs_login_event_data Protocol ){
		if( rs_login_event_data_event != null ){
			rs_login_event_data_event( Protocol );
		}
	}

	public delegate void __rs_device_info(rs_device_info Protocol);
	public event __rs_device_info rs_device_info_event;
	public void Call_rs_device_info( rs_device_info Protocol ){
		if( rs_device_info_event != null ){
			rs_device_info_event( Protocol );
		}
	}

	public delegate void __rs_server_features(rs_server_features Protocol);
	public event __rs_server_features rs_server_features_event;
	public void Call_rs_server_features( rs_server_features Protocol ){
		if( rs_server_features_event != null ){
			rs_server_features_event( Protocol );
		}
	}

	public delegate void __rs_stage_event_group_data(rs_stage_event_group_data Protocol);
	public event __rs_stage_event_group_data rs_stage_event_group_data_event;
	/// <summary>
	/// This event and rs_stage_event_data_event below are separate lists. Group data and item data
	/// reach their subscribers only through their own Call_ methods.
	/// </summary>
	public void Call_rs_stage_event_group_data( rs_stage_event_group_data Protocol ){
		if( rs_stage_event_group_data_event != null ){
			rs_stage_event_group_data_event( Protocol );
		}
	}

	public delegate void __rs_stage_event_data(rs_stage_event_data Protocol);
	public event __rs_stage_event_data rs_stage_event_data_event;
	public void Call_rs_stage_event_data( rs_stage_event_data Protocol ){
		if( rs_stage_event_data_event != null ){
			rs_stage_event_data_event( Protocol );
		}
	}

	public delegate void __rs_access_token(rs_access_token Protocol);
	public event __rs_access_token rs_access_token_event;
	public void Call_rs_access_token( rs_access_token Protocol ){
		if( rs_access_token_event != null ){
			rs_access_token_event( Protocol );
		}
	}

	public delegate void __rs_option(rs_option Protocol);
	public event __rs_option rs_option_event;
	public void Call_rs_option( rs_option Protocol ){
		if( rs_option_event != null ){
			rs_option_event( Protocol );
		}
	}

	public delegate void __rs_advertise(rs_advertise Protocol);
	public event __rs_advertise rs_advertise_event;
	public void Call_rs_advertise( rs_advertise Protocol ){
		if( rs_advertise_event != null ){
			rs_advertise_event( Protocol );
		}
	}

	public delegate void __rs_advertisement_finish(rs_advertisement_finish Protocol);
	public event __rs_advertisement_finish rs_advertisement_finish_event;
	public void Call_rs_advertisement_finish( rs_advertisement_finish Protocol ){
		if( rs_advertisement_finish_event != null ){
			rs_advertisement_finish_event( Protocol );
		}
	}

	public delegate void __rs_allin(rs_allin Protocol);
	public event __rs_allin rs_allin_event;
	public void Call_rs_allin( rs_allin Protocol ){
		if( rs_allin_event != null ){
			rs_allin_event( Protocol );
		}
	}

	public delegate void __rs_cross_promotion(rs_cross_promotion Protocol);
	public event __rs_cross_promotion rs_cross_promotion_event;
	public void Call_rs_cross_promotion( rs_cross_promotion Protocol ){
		if( rs_cross_promotion_event != null ){
			rs_cross_promotion_event( Protocol );
		}
	}

	public delegate void __rs_redirect_event(rs_redirect_event Protocol);
	public event __rs_redirect_event rs_redirect_event_event;
	/// <summary>
	/// The event is named rs_redirect_event_event because its message type already ends in _event.
	/// The Call_ method is Call_rs_redirect_event.
	/// </summary>
	public void Call_rs_redirect_event( rs_redirect_event Protocol ){
		if( rs_redirect_event_event != null ){
			rs_redirect_event_event( Protocol );
		}
	}

	public delegate void __rs_inappcode(rs_inappcode Protocol);
	public event __rs_inappcode rs_inappcode_event;
	public void Call_rs_inappcode( rs_inappcode Protocol ){
		if( rs_inappcode_event != null ){
			rs_inappcode_event( Protocol );
		}
	}

	public delegate void __rs_open_transaction(rs_open_transaction Protocol);
	public event __rs_open_transaction rs_open_transaction_event;
	public void Call_rs_open_transaction( rs_open_transaction Protocol ){
		if( rs_open_transaction_event != null ){
			rs_open_transaction_event( Protocol );
		}
	}

	public delegate void __rs_confirm_inapp_result(rs_confirm_inapp_result Protocol);
	public event __rs_confirm_inapp_result rs_confirm_inapp_result_event;
	/// <summary>
	/// The purchase confirmation channels, rs_confirm_inapp_result, rs_verify_iap_receipt and
	/// rs_confirm_inapp_google, are three independent events. Each reaches only the handlers
	/// attached to its own event.
	/// </summary>
	public void Call_rs_confirm_inapp_result( rs_confirm_inapp_result Protocol ){
		if( rs_confirm_inapp_result_event != null ){
			rs_confirm_inapp_result_event( Protocol );
		}
	}

	public delegate void __rs_verify_iap_receipt(rs_verify_iap_receipt Protocol);
	public event __rs_verify_iap_receipt rs_verify_iap_receipt_event;
	public void Call_rs_verify_iap_receipt( rs_verify_iap_receipt Protocol ){
		if( rs_verify_iap_receipt_event != null ){
			rs_verify_iap_receipt_event( Protocol );
		}
	}

	public delegate void __rs_confirm_inapp_google(rs_confirm_inapp_google Protocol);
	public event __rs_confirm_inapp_google rs_confirm_inapp_google_event;
	public void Call_rs_confirm_inapp_google( rs_confirm_inapp_google Protocol ){
		if( rs_confirm_inapp_google_event != null ){
			rs_confirm_inapp_google_event( Protocol );
		}
	}

	public delegate void __rs_use_coupon(rs_use_coupon Protocol);
	public event __rs_use_coupon rs_use_coupon_event;
	public void Call_rs_use_coupon( rs_use_coupon Protocol ){
		if( rs_use_coupon_event != null ){
			rs_use_coupon_event( Protocol );
		}
	}

	public delegate void __rs_relogin(rs_relogin Protocol);
	public event __rs_relogin rs_relogin_event;
	public void Call_rs_relogin( rs_relogin Protocol ){
		if( rs_relogin_event != null ){
			rs_relogin_event( Protocol );
		}
	}

	public delegate void __rs_send_post(rs_send_post Protocol);
	public event __rs_send_post rs_send_post_event;
	/// <summary>
	/// This event is separate from rs_send_post_all_event below, and from the rs_post_list pair and
	/// rs_new_post_event above. Raising one send form never raises the other.
	/// </summary>
	public void Call_rs_send_post( rs_send_post Protocol ){
		if( rs_send_post_event != null ){
			rs_send_post_event( Protocol );
		}
	}

	public delegate void __rs_send_post_all(rs_send_post_all Protocol);
	public event __rs_send_post_all rs_send_post_all_event;
	public void Call_rs_send_post_all( rs_send_post_all Protocol ){
		if( rs_send_post_all_event != null ){
			rs_send_post_all_event( Protocol );
		}
	}

	public delegate void __rs_pvp_enter_match_observer(rs_pvp_enter_match_observer Protocol);
	public event __rs_pvp_enter_match_observer rs_pvp_enter_match_observer_event;
	/// <summary>
	/// The observer channels for enter, match info and leave are three separate events. Raising
	/// Call_rs_pvp_leave_match_observer does not detach handlers from the other two.
	/// </summary>
	public void Call_rs_pvp_enter_match_observer( rs_pvp_enter_match_observer Protocol ){
		if( rs_pvp_enter_match_observer_event != null ){
			rs_pvp_enter_match_observer_event( Protocol );
		}
	}

	public delegate void __rs_pvp_match_info_observer(rs_pvp_match_info_observer Protocol);
	public event __rs_pvp_match_info_observer rs_pvp_match_info_observer_event;
	public void Call_rs_pvp_match_info_observer( rs_pvp_match_info_observer Protocol ){
		if( rs_pvp_match_info_observer_event != null ){
			rs_pvp_match_info_observer_event( Protocol );
		}
	}

	public delegate void __rs_pvp_leave_match_observer(rs_pvp_leave_match_observer Protocol);
	public event __rs_pvp_leave_match_observer rs_pvp_leave_match_observer_event;
	public void Call_rs_pvp_leave_match_observer( rs_pvp_leave_match_observer Protocol ){
		if( rs_pvp_leave_match_observer_event != null ){
			rs_pvp_leave_match_observer_event( Protocol );
		}
	}

	public delegate void __rs_set_clubtm_member(rs_set_clubtm_member Protocol);
	/// <summary>
	/// This event has no _event suffix. Subscribers attach to rs_set_clubtm_member itself, and
	/// inside the class that bare name in an expression refers to this event, not to the message
	/// type of the same name.
	/// </summary>
	public event __rs_set_clubtm_member rs_set_clubtm_member;
	/// <summary>
	/// The method that raises rs_set_clubtm_member is named Call_rs_set_grandprix_member, and no
	/// method here is named Call_rs_set_clubtm_member. Code holding an rs_set_clubtm_member message
	/// must call this method for the handlers to run.
	/// </summary>
	public void Call_rs_set_grandprix_member( rs_set_clubtm_member Protocol ){
		if( rs_set_clubtm_member != null ){
			rs_set_clubtm_member( Protocol );
		}
	}

	public delegate void __rs_clubtm_members(rs_clubtm_members Protocol);
	public event __rs_clubtm_members rs_clubtm_members_event;
	public void Call_rs_clubtm_members( rs_clubtm_members Protocol ){
		if( rs_clubtm_members_event != null ){
			rs_clubtm_members_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_score(rs_clubtm_pre_score Protocol);
	/// <summary>
	/// The event is spelled rs_clubtm_pre_scroe_event, while the message type, the delegate and the
	/// Call_ method all use pre_score. Subscribers must attach with the scroe spelling, and
	/// renaming either side breaks every += that uses the old name.
	/// </summary>
	public event __rs_clubtm_pre_score rs_clubtm_pre_scroe_event;
	public void Call_rs_clubtm_pre_score( rs_clubtm_pre_score Protocol ){
		if( rs_clubtm_pre_scroe_event != null ){
			rs_clubtm_pre_scroe_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_register(rs_clubtm_pre_register Protocol);
	public event __rs_clubtm_pre_register rs_clubtm_pre_register_event;
	public void Call_rs_clubtm_pre_register( rs_clubtm_pre_register Protocol ){
		if( rs_clubtm_pre_register_event != null ){
			rs_clubtm_pre_register_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_info(rs_clubtm_info Protocol);
	public event __rs_clubtm_info rs_clubtm_info_event;
	public void Call_rs_clubtm_info( rs_clubtm_info Protocol ){
		if( rs_clubtm_info_event != null ){
			rs_clubtm_info_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_rank_list(rs_clubtm_pre_rank_list Protocol);
	public event __rs_clubtm_pre_rank_list rs_clubtm_pre_rank_list_event;
	/// <summary>
	/// This event and rs_clubtm_pre_club_rank_list_event below are separate. A handler on one sees
	/// none of the other's rank lists.
	/// </summary>
	public void Call_rs_clubtm_pre_rank_list( rs_clubtm_pre_rank_list Protocol ){
		if( rs_clubtm_pre_rank_list_event != null ){
			rs_clubtm_pre_rank_list_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_club_rank_list(rs_clubtm_pre_club_rank_list Protocol);
	public event __rs_clubtm_pre_club_rank_list rs_clubtm_pre_club_rank_list_event;
	public void Call_rs_clubtm_pre_club_rank_list( rs_clubtm_pre_club_rank_list Protocol ){
		if( rs_clubtm_pre_club_rank_list_event != null ){
			rs_clubtm_pre_club_rank_list_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_hall_of_fame(rs_clubtm_hall_of_fame Protocol);
	public event __rs_clubtm_hall_of_fame rs_clubtm_hall_of_fame_event;
	/// <summary>
	/// This event is independent of rs_clubtm_post_season_hall_of_fame near the end. The two also
	/// use different naming patterns, with _event here and no suffix there.
	/// </summary>
	public void Call_rs_clubtm_hall_of_fame( rs_clubtm_hall_of_fame Protocol ){
		if( rs_clubtm_hall_of_fame_event != null ){
			rs_clubtm_hall_of_fame_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_user_info(rs_clubmtr_user_info Protocol);
	public event __rs_clubmtr_user_info rs_clubmtr_user_info_event;
	public void Call_rs_clubmtr_user_info( rs_clubmtr_user_info Protocol ){
		if( rs_clubmtr_user_info_event != null ){
			rs_clubmtr_user_info_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_match_info(rs_clubmtr_match_info Protocol);
	public event __rs_clubmtr_match_info rs_clubmtr_match_info_event;
	public void Call_rs_clubmtr_match_info( rs_clubmtr_match_info Protocol ){
		if( rs_clubmtr_match_info_event != null ){
			rs_clubmtr_match_info_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_register(rs_clubmtr_register Protocol);
	public event __rs_clubmtr_register rs_clubmtr_register_event;
	/// <summary>
	/// rs_clubmtr_register_event and rs_clubmtr_unregister_event are separate lists with no shared
	/// registration flag. Either Call_ method runs its handlers regardless of which was called
	/// before.
	/// </summary>
	public void Call_rs_clubmtr_register( rs_clubmtr_register Protocol ){
		if( rs_clubmtr_register_event != null ){
			rs_clubmtr_register_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_unregister(rs_clubmtr_unregister Protocol);
	public event __rs_clubmtr_unregister rs_clubmtr_unregister_event;
	public void Call_rs_clubmtr_unregister( rs_clubmtr_unregister Protocol ){
		if( rs_clubmtr_unregister_event != null ){
			rs_clubmtr_unregister_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_remain_time(rs_clubmtr_remain_time Protocol);
	public event __rs_clubmtr_remain_time rs_clubmtr_remain_time_event;
	public void Call_rs_clubmtr_remain_time( rs_clubmtr_remain_time Protocol ){
		if( rs_clubmtr_remain_time_event != null ){
			rs_clubmtr_remain_time_event( Protocol );
		}
	}

	public delegate void __rs_clubmtr_unearned_result(rs_clubmtr_unearned_result Protocol);
	public event __rs_clubmtr_unearned_result rs_clubmtr_unearned_result_event;
	public void Call_rs_clubmtr_unearned_result( rs_clubmtr_unearned_result Protocol ){
		if( rs_clubmtr_unearned_result_event != null ){
			rs_clubmtr_unearned_result_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_clip_show(rs_clubtm_clip_show Protocol);
	public event __rs_clubtm_clip_show rs_clubtm_clip_show_event;
	public void Call_rs_clubtm_clip_show( rs_clubtm_clip_show Protocol ){
		if( rs_clubtm_clip_show_event != null ){
			rs_clubtm_clip_show_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_clip_share(rs_clubtm_pre_clip_share Protocol);
	public event __rs_clubtm_pre_clip_share rs_clubtm_pre_clip_share_event;
	/// <summary>
	/// The clip channels, rs_clubtm_clip_show, rs_clubtm_pre_clip_share and
	/// rs_clubtm_pre_clip_show, keep three separate handler lists. Sharing a clip raises no show
	/// event.
	/// </summary>
	public void Call_rs_clubtm_pre_clip_share( rs_clubtm_pre_clip_share Protocol ){
		if( rs_clubtm_pre_clip_share_event != null ){
			rs_clubtm_pre_clip_share_event( Protocol );
		}
	}

	public delegate void __rs_clubtm_pre_clip_show(rs_clubtm_pre_clip_show Protocol);
	public event __rs_clubtm_pre_clip_show rs_clubtm_pre_clip_show_event;
	public void Call_rs_clubtm_pre_clip_show( rs_clubtm_pre_clip_show Protocol ){
		if( rs_clubtm_pre_clip_show_event != null ){
			rs_clubtm_pre_clip_show_event( Protocol );
		}
	}

	public delegate void __rs_ads_event(rs_ads_event Protocol);
	/// <summary>
	/// The event has the same name as its message type rs_ads_event and no _event suffix. Where a
	/// type is expected, that name denotes the message type. In expressions inside the class it
	/// denotes this event, which the this. prefix below spells out.
	/// </summary>
	public event __rs_ads_event rs_ads_event;
	public void Call_rs_ads_event( rs_ads_event Protocol ){
		if( this.rs_ads_event != null ){
			this.rs_ads_event( Protocol );
		}
	}

	public delegate void __rs_ads_event_info_event(rs_ads_event_info Protocol);
	/// <summary>
	/// The delegate type is __rs_ads_event_info_event, while the event itself is plainly
	/// rs_ads_event_info, the same as its message type. Outside code attaches with
	/// rs_ads_event_info and uses the _event name only when declaring a delegate variable.
	/// </summary>
	public event __rs_ads_event_info_event rs_ads_event_info;
	public void Call_rs_ads_event_info( rs_ads_event_info Protocol ){
		if( this.rs_ads_event_info != null ){
			this.rs_ads_event_info( Protocol );
		}
	}

	public delegate void __rs_lottery_observer_event(rs_lottery_observer Protocol);
	/// <summary>
	/// This follows the same pattern as rs_ads_event_info. The event shares the message type's name
	/// rs_lottery_observer, and the delegate carries the _event suffix instead.
	/// </summary>
	public event __rs_lottery_observer_event rs_lottery_observer;
	public void Call_rs_lottery_observer( rs_lottery_observer Protocol ){
		if( this.rs_lottery_observer != null ){
			this.rs_lottery_observer( Protocol );
		}
	}

	public delegate void __rs_char_transcend_event(rs_char_transcend Protocol);
	/// <summary>
	/// The event is rs_char_transcend, with no suffix. It is separate from rs_cue_transcend_event,
	/// so a handler meant for both kinds of transcend has to be attached twice.
	/// </summary>
	public event __rs_char_transcend_event rs_char_transcend;
	public void Call_rs_char_transcend( rs_char_transcend Protocol ){
		if( this.rs_char_transcend != null ){
			this.rs_char_transcend( Protocol );
		}
	}

	public delegate void __rs_clubtm_posot_season_hall_of_fame(rs_clubtm_post_season_hall_of_fame Protocol);
	/// <summary>
	/// The delegate type is spelled __rs_clubtm_posot_season_hall_of_fame, while the event and the
	/// Call_ method use post. Only code that declares a variable of the delegate type needs the
	/// posot spelling.
	/// </summary>
	public event __rs_clubtm_posot_season_hall_of_fame rs_clubtm_post_season_hall_of_fame;
	public void Call_rs_clubtm_post_season_hall_of_fame( rs_clubtm_post_season_hall_of_fame Protocol ){
		if( this.rs_clubtm_post_season_hall_of_fame != null ){
			this.rs_clubtm_post_season_hall_of_fame( Protocol );
		}
	}

	public delegate void __rs_starterpack_list(rs_starterpack_list Protocol);
	/// <summary>
	/// This is another event named exactly like its message type, with no suffix. Subscribers use
	/// rs_starterpack_list with +=, and the this. prefix below refers to the event member.
	/// </summary>
	public event __rs_starterpack_list rs_starterpack_list;
	public void Call_rs_starterpack_list( rs_starterpack_list Protocol ){
		if( this.rs_starterpack_list != null ){
			this.rs_starterpack_list( Protocol );
		}
	}

	public delegate void __rs_mission_list(rs_mission_list Protocol);
	public event __rs_mission_list rs_mission_list_event;
	public void Call_rs_mission_list( rs_mission_list Protocol ){
		if( rs_mission_list_event != null ){
			rs_mission_list_event( Protocol );
		}
	}

	public delegate void __rs_mission_reward(rs_mission_reward Protocol);
	public event __rs_mission_reward rs_mission_reward_event;
	/// <summary>
	/// The usual naming pattern resumes here. rs_mission_reward_event is separate from
	/// rs_mission_list_event, so receiving a reward raises no list message.
	/// </summary>
	public void Call_rs_mission_reward( rs_mission_reward Protocol ){
		if( rs_mission_reward_event != null ){
			rs_mission_reward_event( Protocol );
		}
	}

	public delegate void __rs_roulette_list(rs_roulette_list Protocol);
	public event __rs_roulette_list rs_roulette_list_event;
	public void Call_rs_roulette_list( rs_roulette_list Protocol ){
		if( rs_roulette_list_event != null ){
			rs_roulette_list_event( Protocol );
		}
	}

	public delegate void __rs_roulette(rs_roulette Protocol);
	public event __rs_roulette rs_roulette_event;
	/// <summary>
	/// This event and rs_roulette_list_event above are separate. Call_rs_roulette reaches only
	/// handlers attached to rs_roulette_event.
	/// </summary>
	public void Call_rs_roulette( rs_roulette Protocol ){
		if( rs_roulette_event != null ){
			rs_roulette_event( Protocol );
		}
	}

	public delegate void __rs_event_list(rs_event_list Protocol);
	public event __rs_event_list rs_event_list_event;
	public void Call_rs_event_list( rs_event_list Protocol ){
		if( rs_event_list_event != null ){
			rs_event_list_event( Protocol );
		}
	}

	public delegate void __rs_cue_slot_open(rs_cue_slot_open Protocol);
	public event __rs_cue_slot_open rs_cue_slot_open_event;
	public void Call_rs_cue_slot_open( rs_cue_slot_open Protocol ){
		if( rs_cue_slot_open_event != null ){
			rs_cue_slot_open_event( Protocol );
		}
	}

	public delegate void __rs_cue_slot_set(rs_cue_slot_set Protocol);
	public event __rs_cue_slot_set rs_cue_slot_set_event;
	/// <summary>
	/// This event is independent of rs_cue_slot_open_event above. Setting a slot and opening a slot
	/// are raised through different Call_ methods, and neither depends on the other having been
	/// called.
	/// </summary>
	public void Call_rs_cue_slot_set( rs_cue_slot_set Protocol ){
		if( rs_cue_slot_set_event != null ){
			rs_cue_slot_set_event( Protocol );
		}
	}

	public delegate void __rs_pvp_use_skill(rs_pvp_use_skill Protocol);
	public event __rs_pvp_use_skill rs_pvp_use_skill_event;
	public void Call_rs_pvp_use_skill( rs_pvp_use_skill Protocol ){
		if( rs_pvp_use_skill_event != null ){
			rs_pvp_use_skill_event( Protocol );
		}
	}

	public delegate void __rs_avatar_load(rs_avatar_load Protocol);
	public event __rs_avatar_load rs_avatar_load_event;
	public void Call_rs_avatar_load( rs_avatar_load Protocol ){
		if( rs_avatar_load_event != null ){
			rs_avatar_load_event( Protocol );
		}
	}

	public delegate void __rs_avtar_create(rs_avatar_create Protocol);
	/// <summary>
	/// The delegate type is spelled __rs_avtar_create, while the event, the Call_ method and the
	/// message type use avatar. Attaching with += needs only the event name rs_avatar_create_event.
	/// </summary>
	public event __rs_avtar_create rs_avatar_create_event;
	public void Call_rs_avatar_create( rs_avatar_create Protocol ){
		if( rs_avatar_create_event != null ){
			rs_avatar_create_event( Protocol );
		}
	}

	public delegate void __rs_avatar_set(rs_avatar_set Protocol);
	public event __rs_avatar_set rs_avatar_set_event;
	/// <summary>
	/// rs_avatar_set_event, rs_avatar_load_event and rs_avatar_create_event are three separate
	/// lists. Raising one avatar message leaves the handlers on the other two untouched.
	/// </summary>
	public void Call_rs_avatar_set( rs_avatar_set Protocol ){
		if( rs_avatar_set_event != null ){
			rs_avatar_set_event( Protocol );
		}
	}

	public delegate void __rs_gem_pass_info(rs_gem_pass_info Protocol);
	public event __rs_gem_pass_info rs_gem_pass_info_event;
	public void Call_rs_gem_pass_info( rs_gem_pass_info Protocol ){
		if( rs_gem_pass_info_event != null ){
			rs_gem_pass_info_event( Protocol );
		}
	}

	public delegate void __rs_set_agent(rs_set_agent Protocol);
	public event __rs_set_agent rs_set_agent_event;
	public void Call_rs_set_agent( rs_set_agent Protocol ){
		if( rs_set_agent_event != null ){
			rs_set_agent_event( Protocol );
		}
	}

	public delegate void __rs_inapp_purchase_info(rs_inapp_purchase_info Protocol);
	public event __rs_inapp_purchase_info rs_inapp_purchase_info_event;
	/// <summary>
	/// This event is separate from the other purchase channels above, such as
	/// rs_purchase_item_event and rs_open_transaction_event. As with every channel in the class,
	/// Call_rs_inapp_purchase_info returns nothing, and with no handler attached it does nothing.
	/// </summary>
	public void Call_rs_inapp_purchase_info( rs_inapp_purchase_info Protocol ){
		if( rs_inapp_purchase_info_event != null ){
			rs_inapp_purchase_info_event( Protocol );
		}
	}
}
